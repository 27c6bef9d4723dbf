/*
 * Volume options panel shared by the main and pause menus. InitMenuOptions or InitPauseOptions
 * spawns a Return button. OnGUI draws two GUILayout sliders that write straight into
 * AudioController.sfxVol and bgmVol and apply them with UpdateVolumes on every GUI pass. Return
 * hands control back to the menu that opened the panel.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {
	public GameObject button;
	private GameObject ReturnButton;
	public MainMenu main;
	public PauseMenu pause;
	public float windowWidth = 400;
    public float windowHeight = 500;
	private Vector3 ButtonPos = new Vector3(0, -2, 10);
	private bool isMenuOptions;
	private bool ready;
	
	public void InitMenuOptions() {
		isMenuOptions = true;
		main = GetComponent<MainMenu>();
		button = main.button;
		ReturnButton = (GameObject)Instantiate(button, ButtonPos, Quaternion.identity);
		ReturnButton.GetComponent<Button>().InitButton("Return", false);
		ReturnButton.renderer.sortingLayerName = "GUI";
		ReturnButton.transform.parent = transform;
		ready = true;
	}
	
	public void InitPauseOptions() {
		isMenuOptions = false;
		pause = GetComponent<PauseMenu>();
		button = pause.button;
		Vector3 spawnPos = Camera.main.transform.position;
		spawnPos.z = 0;
		ReturnButton = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		ReturnButton.transform.parent = transform.parent;
		ReturnButton.transform.localPosition = ButtonPos;
		ReturnButton.GetComponent<Button>().InitButton("Return", false);
		ReturnButton.renderer.sortingLayerName = "GUI";
		ready = true;
	}
	
	void BuildWindow() {
		float left = (Screen.width - windowWidth) / 2;
		// Centres a 400 by 500 area and lifts it 165 pixels; on a 1920 by 1080 screen left is 760
		// and top is 290 - 165 = 125.
		float top =  (Screen.height - windowHeight) / 2 - 165;
		GUILayout.BeginArea(new Rect(left, top, windowWidth, windowHeight));
		GUILayout.FlexibleSpace();
	}
	
	void OnGUI() {
		// OnGUI does not check ready, so the panel draws as soon as the component is added.
		GUI.skin = Resources.Load("OptionsSkin") as GUISkin;
    	BuildWindow();
		GUILayout.BeginVertical();
		
		// The label shows the 0 to 1 volume as a whole-number percentage, so 0.5 reads 50.
		GUILayout.Label("Sound Effects Volume:  " + (AudioController.sfxVol * 100).ToString("f0"));
		GUILayout.Space(30);
		AudioController.sfxVol = GUILayout.HorizontalSlider(AudioController.sfxVol, 0.0f, 1.0f);
		
		GUILayout.Space(60);
		
		GUILayout.Label("Music Volume:  " + (AudioController.bgmVol * 100).ToString("f0"));
		GUILayout.Space(30);
		AudioController.bgmVol = GUILayout.HorizontalSlider(AudioController.bgmVol, 0.0f, 1.0f);
		
		GUILayout.EndVertical();
		// Closes the area BuildWindow opened; the two calls must stay paired.
		GUILayout.EndArea();
		AudioController.UpdateVolumes();
	}
	
	void Update() {
		if(ready) {
			//Return Button
			if(ReturnButton.GetComponent<Button>().clicked) {
				ReturnButton.GetComponent<Button>().clicked = false;
				// The main-menu case also hides halfTone and re-enables input through the
				// 0.2-second coroutine; the pause case uses the pause menu's five-frame countdown.
				if(isMenuOptions) {
					main.halfTone.renderer.enabled = false;
					main.EnableButtons(false, true);
					main.StartCoroutine(main.ResetButtons());
					main.optionsOn = false;
				}
				else {
					pause.EnableButtons(false, true);
					pause.ResetButtons();
					pause.optionsOn = false;
				}
				AudioController.UpdateVolumes();
				ReturnButton.GetComponent<Button>().Implode();
				Destroy(this);
			}
		}
	}
}
