/*
 * Title screen controller. Start spawns four buttons stacked buttonVertSpacing apart, fades the
 * "Fade" overlay out and starts the music fade-in. Update runs a frame-counted mode machine: 1
 * waits 120 frames before enabling input, 2 waits then loads "Level 1", 3 waits then quits, and 0
 * is idle. It also polls the buttons; Options, Credits and Quit open overlays that hide the
 * buttons, show halfTone and set a flag the overlay clears when closing.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	public GameObject button;
	public GameObject credits;
	public GameObject audioSrc;
	private GameObject StartButton;
	private GameObject OptionsButton;
	private GameObject CreditsButton;
	private GameObject ExitButton;
	public GameObject fade;
	public GameObject halfTone;
	private BGMBehavior audioCtrl;
	public Vector3 initialButtonPos;
	public float buttonVertSpacing;
	public Vector3 creditsStartPos;
	public Vector3 creditsEndPos;
	private float buttonDelay = 0.2f;
	public bool creditsOn;
	public bool optionsOn;
	public bool confirmationOn;
	private int timer;
	private int mode;
	
	void Awake() {
		// Taken in Awake so audioCtrl is ready when Start calls BGMFadeIn.
		audioCtrl = audioSrc.GetComponent<BGMBehavior>();
	}

	// Use this for initialization
	void Start () {
		Screen.showCursor = false;
		
		AudioController.UpdateVolumes();
		
		Vector3 tempPos = initialButtonPos;
		StartButton = (GameObject)Instantiate(button, tempPos, Quaternion.identity);
		StartButton.GetComponent<Button>().InitButton("New", true);
		StartButton.transform.parent = transform;
		tempPos.y += buttonVertSpacing;
		OptionsButton = (GameObject)Instantiate(button, tempPos, Quaternion.identity);
		OptionsButton.GetComponent<Button>().InitButton("Options", false);
		OptionsButton.transform.parent = transform;
		tempPos.y += buttonVertSpacing;
		CreditsButton = (GameObject)Instantiate(button, tempPos, Quaternion.identity);
		CreditsButton.GetComponent<Button>().InitButton("Credits", false);
		CreditsButton.transform.parent = transform;
		tempPos.y += buttonVertSpacing;
		ExitButton = (GameObject)Instantiate(button, tempPos, Quaternion.identity);
		ExitButton.GetComponent<Button>().InitButton("Quit", false);
		ExitButton.transform.parent = transform;
		// Buttons start visible but ignore input until mode 1 finishes its 120-frame wait,
		// matching the 120 passed to the Fade overlay's FadeOut.
		EnableButtons(false, true);
		audioCtrl.BGMFadeIn(5.0f);
		optionsOn = false;
		// The overlay is looked up by the name "Fade" here, replacing any value set on the public
		// field.
		fade = GameObject.Find("Fade");
		fade.AddComponent<FadeOut>();
		fade.GetComponent<FadeOut>().Init(120, 120, false);
		halfTone.renderer.enabled = false;
		timer = 120;
		mode = 1;
	}
	
	// Update is called once per frame
	void Update () {
		//Enable input and fade in
		if(mode == 1) {
			timer--;
			
			if(timer <= 0) {
				EnableButtons(true, true);
				Screen.showCursor = true;
				mode = 0;
			}
		}
		//Go to game
		else if(mode == 2) {
			timer--;
			
			if(timer <= 0) {
				AudioController.ClearObjects();
				Application.LoadLevel("Level 1");
			}
		}
		//Exit game
		else if(mode == 3) {
			timer--;
			
			if(timer <= 0) {
				// The music object is destroyed before Application.Quit, which has no effect when
				// running in the editor.
				Destroy(audioSrc);
				Application.Quit();
			}
		}
		//StartButton
		if(StartButton.GetComponent<Button>().clicked) {
			audioCtrl.BGMFadeOut(2.0f);
			//Load level 1
			StartButton.GetComponent<Button>().clicked = false;
			EnableButtons(false, true);
			fade.AddComponent<FadeIn>();
			fade.GetComponent<FadeIn>().Init(120, 120);
			
			// The 130-frame wait outlasts the 120-frame FadeIn by 10 frames, so the overlay is
			// fully opaque before "Level 1" loads.
			timer = 130;
			mode = 2;
		}
		//OptionsButton
		if(OptionsButton.GetComponent<Button>().clicked) {
			OptionsButton.GetComponent<Button>().clicked = false;
			// The flag blocks a second options window; OptionsMenu clears it when Return is
			// pressed.
			if(!optionsOn) {
				optionsOn = true;
				EnableButtons(false, false);
				halfTone.renderer.enabled = true;
				gameObject.AddComponent<OptionsMenu>();
				GetComponent<OptionsMenu>().InitMenuOptions();
			}
		}
		//CreditsButton
		if(CreditsButton.GetComponent<Button>().clicked) {
			CreditsButton.GetComponent<Button>().clicked = false;
			if(!creditsOn) {
				creditsOn = true;
				EnableButtons(false, false);
				halfTone.renderer.enabled = true;
				GameObject gameCredits = (GameObject)Instantiate(credits, creditsStartPos, Quaternion.identity);
				gameCredits.GetComponent<Credits>().Init(true, false, creditsEndPos);
				gameCredits.GetComponent<Credits>().main = this;
			}
		}
		//ExitButton: Pop up menu
		if(ExitButton.GetComponent<Button>().clicked) {
			ExitButton.GetComponent<Button>().clicked = false;
			if(!confirmationOn) {
				confirmationOn = true;
				EnableButtons(false, false);
				halfTone.renderer.enabled = true;
				// The prompt's Yes button calls back into QuitGame; No restores this menu and
				// clears confirmationOn.
				gameObject.AddComponent<ConfirmationPrompt>();
				GetComponent<ConfirmationPrompt>().InitMenuPrompt("Quit", "QUIT GAME?");
			}
		}
	}
	
	/// <summary>
	/// Same fade sequence as the Start button, but mode 3 ends in Application.Quit instead of a
	/// level load.
	/// </summary>
	public void QuitGame() {
		EnableButtons(false, true);
		fade.AddComponent<FadeIn>();
		fade.GetComponent<FadeIn>().Init(120, 120);
		audioCtrl.BGMFadeOut(2.0f);
		timer = 130;
		mode = 3;
	}
	
	/// <summary>
	/// Started as a coroutine by the overlays after they call EnableButtons(false, true); input
	/// returns 0.2 seconds later.
	/// </summary>
	public IEnumerator ResetButtons() {
		yield return new WaitForSeconds(buttonDelay);
		EnableButtons(true, true);
	}
	
	/// <summary>
	/// show sets the four renderers and enable sets their ButtonEnable input flag; overlays pass
	/// (false, false) to hide the menu entirely.
	/// </summary>
	public void EnableButtons(bool enable, bool show) {
		StartButton.GetComponent<Button>().renderer.enabled = show;
		OptionsButton.GetComponent<Button>().renderer.enabled = show;
		CreditsButton.GetComponent<Button>().renderer.enabled = show;
		ExitButton.GetComponent<Button>().renderer.enabled = show;
		StartButton.GetComponent<Button>().ButtonEnable = enable;
		OptionsButton.GetComponent<Button>().ButtonEnable = enable;
		CreditsButton.GetComponent<Button>().ButtonEnable = enable;
		ExitButton.GetComponent<Button>().ButtonEnable = enable;
	}
}
