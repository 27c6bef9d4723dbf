/*
 * End-of-act menu added to the GameController object. Initialize spawns a first button labelled
 * Next for "Win" or Restart for "Lose" and "EndGame", plus a Menu button. It also moves the player
 * and every stage child to the Ignore Raycast layer until Implode puts them back on Default.
 * Update polls the buttons, calls the matching GameController method, disables both buttons and
 * starts their fades.
 */
using UnityEngine;

public class GameEndMenu : MonoBehaviour {
	private string MenuType;
	private GameController controller;
	public GameObject button;
	private GameObject NextButton;
	private GameObject MenuButton;
	public Vector3 firstButtonPos = new Vector3(0, -0.5f, 10);
	public Vector3 secondButtonPos = new Vector3(0, -1.5f, 10);
	/// <summary>
	/// Counted in Update calls, not seconds: ResetButtons re-enables the buttons five frames later.
	/// </summary>
	private int buttonDelay = 5;
	public bool confirmationOn;
	private int timer;
	private bool ready;
	
	public void Initialize(string type) {
		Screen.showCursor = true;
		MenuType = type;
		controller = GetComponent<GameController>();
		button = controller.button;
		// Buttons spawn at the camera position with z 0, then become siblings of this object and
		// take firstButtonPos and secondButtonPos as local offsets.
		Vector3 spawnPos = Camera.main.transform.position;
		spawnPos.z = 0;
		NextButton = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		NextButton.transform.parent = transform.parent;
		NextButton.transform.localPosition = firstButtonPos;
		if(MenuType == "Win") {
			NextButton.GetComponent<Button>().InitButton("Next", true);
		}
		else if(MenuType == "Lose") {
			NextButton.GetComponent<Button>().InitButton("Restart", true);
		}
		else if(MenuType == "EndGame") {
			NextButton.GetComponent<Button>().InitButton("Restart", true);
		}
		NextButton.renderer.sortingLayerName = "GUI";
		MenuButton = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		MenuButton.transform.parent = transform.parent;
		MenuButton.transform.localPosition = secondButtonPos;
		MenuButton.GetComponent<Button>().InitButton("Menu", true);
		MenuButton.renderer.sortingLayerName = "GUI";
		
		controller.ChangePlayerLayer("Ignore Raycast");
		foreach(Transform obj in controller.stage.transform) {
			obj.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		}
		ready = true;
	}
	
	void Update() {
		if(ready) {
			//Main Options
			if(NextButton.GetComponent<Button>().clicked) {
				NextButton.GetComponent<Button>().clicked = false;
				if(MenuType == "Win") {
					controller.NextAct(false);
				}
				else if(MenuType == "Lose") {
					controller.Restart(false);
				}
				else if(MenuType == "EndGame") {
					controller.Restart(false);
				}
				// Input is switched off while the buttons stay visible for the FadeOut components
				// FadeObjects adds next.
				EnableButtons(false, true);
				FadeObjects();
			}
			if(MenuButton.GetComponent<Button>().clicked) {
				MenuButton.GetComponent<Button>().clicked = false;
				controller.MainMenu(false);
				EnableButtons(false, true);
				FadeObjects();
			}
			
			// The countdown only starts after ResetButtons; once it reaches 0 it stays there, so
			// the buttons remain enabled.
			if(timer > 0) {
				timer--;
				
				if(timer <= 0) {
					EnableButtons(true, true);
				}
			}
		}
	}
	
	private void FadeObjects() {
		NextButton.AddComponent<FadeOut>();
		NextButton.GetComponent<FadeOut>().Init(120, 120, false);
		
		MenuButton.AddComponent<FadeOut>();
		MenuButton.GetComponent<FadeOut>().Init(120, 120, false);
		
		// The title text belongs to the GameController and gets a FadeOutText with the same 120,
		// 120, false arguments as the buttons.
		controller.titleText.gameObject.AddComponent<FadeOutText>();
		controller.titleText.gameObject.GetComponent<FadeOutText>().Init(120, 120, false);
	}
	
	public void ResetButtons() {
		timer = buttonDelay;
	}
	
	public void EnableButtons(bool enableInput, bool show) {
		NextButton.GetComponent<Button>().renderer.enabled = show;
		MenuButton.GetComponent<Button>().renderer.enabled = show;
		NextButton.GetComponent<Button>().ButtonEnable = enableInput;
		MenuButton.GetComponent<Button>().ButtonEnable = enableInput;
	}
	
	public void Implode() {
		Screen.showCursor = false;
		// Restores the layers Initialize changed before the buttons are destroyed and this
		// component removed.
		controller.ChangePlayerLayer("Default");
		foreach(Transform obj in controller.stage.transform) {
			obj.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		NextButton.GetComponent<Button>().Implode();
		MenuButton.GetComponent<Button>().Implode();
		Destroy(this);
	}
}
