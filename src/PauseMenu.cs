/*
 * In-game pause overlay added to the GameController object. Start spawns four buttons at the
 * camera position and stacks them as siblings of this object. It also moves the player and every
 * stage child to the Ignore Raycast layer until Implode restores Default. Resume or Escape
 * unpauses the controller and implodes; Options opens OptionsMenu, while Restart and Menu open a
 * ConfirmationPrompt.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	private GameController controller;
	public GameObject button;
	private GameObject ResumeButton;
	private GameObject OptionsButton;
	private GameObject RestartButton;
	private GameObject MenuButton;
	/// <summary>
	/// With spacing -1 the buttons sit at local y 1.5, 0.5, -0.5 and -1.5, with Resume at the top.
	/// </summary>
	public Vector3 initialButtonPos = new Vector3(0, 1.5f, 10);
	public float buttonVertSpacing = -1.0f;
	/// <summary>
	/// Counted in Update calls: ResetButtons re-enables the buttons five frames later.
	/// </summary>
	private int buttonDelay = 5;
	public bool optionsOn;
	public bool confirmationOn;
	private int timer;
	
	private bool ready;
	
	void Start () {
		Screen.showCursor = true;
		controller = GetComponent<GameController>();
		button = controller.button;
		Vector3 spawnPos = Camera.main.transform.position;
		// Z is zeroed on the spawn point, but each button is then placed by localPosition under
		// this object's parent.
		spawnPos.z = 0;
		Vector3 tempPos = initialButtonPos;
		ResumeButton = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		ResumeButton.transform.parent = transform.parent;
		ResumeButton.transform.localPosition = tempPos;
		ResumeButton.GetComponent<Button>().InitButton("Resume", false);
		ResumeButton.renderer.sortingLayerName = "GUI";
		tempPos.y += buttonVertSpacing;
		
		OptionsButton = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		OptionsButton.transform.parent = transform.parent;
		OptionsButton.transform.localPosition = tempPos;
		OptionsButton.GetComponent<Button>().InitButton("Options", false);
		OptionsButton.renderer.sortingLayerName = "GUI";
		tempPos.y += buttonVertSpacing;
		
		RestartButton = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		RestartButton.transform.parent = transform.parent;
		RestartButton.transform.localPosition = tempPos;
		RestartButton.GetComponent<Button>().InitButton("Restart", false);
		RestartButton.renderer.sortingLayerName = "GUI";
		tempPos.y += buttonVertSpacing;
		
		MenuButton = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		MenuButton.transform.parent = transform.parent;
		MenuButton.transform.localPosition = tempPos;
		MenuButton.GetComponent<Button>().InitButton("Menu", false);
		MenuButton.renderer.sortingLayerName = "GUI";
		
		controller.ChangePlayerLayer("Ignore Raycast");
		foreach(Transform obj in controller.stage.transform) {
			obj.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		}
		
		optionsOn = false;
		ready = true;
	}
	
	void Update() {
		if(ready) {
			//Resume Button: Unpause
			if(ResumeButton.GetComponent<Button>().clicked) {
				ResumeButton.GetComponent<Button>().clicked = false;
				// pauseMenu is cleared before Unpause, and Implode then restores layers, hides the
				// cursor and destroys the buttons.
				controller.pauseMenu = false;
				controller.Unpause();
				Implode();
			}
			//Options Button: Get option menu
			if(OptionsButton.GetComponent<Button>().clicked) {
				OptionsButton.GetComponent<Button>().clicked = false;
				if(!optionsOn) {
					optionsOn = true;
					EnableButtons(false, false);
					gameObject.AddComponent<OptionsMenu>();
					GetComponent<OptionsMenu>().InitPauseOptions();
				}
			}
			//Restart Button: Get confirmation prompt
			if(RestartButton.GetComponent<Button>().clicked) {
				RestartButton.GetComponent<Button>().clicked = false;
				// Restart and Menu share confirmationOn, so only one prompt can be open at a time;
				// ConfirmationPrompt clears it when No is pressed.
				if(!confirmationOn) {
					confirmationOn = true;
					EnableButtons(false, false);
					gameObject.AddComponent<ConfirmationPrompt>();
					GetComponent<ConfirmationPrompt>().InitPausePrompt("Restart", "RESTART THIS ACT?");
				}
			}
			//Menu Button: Get Confirmation prompt
			if(MenuButton.GetComponent<Button>().clicked) {
				MenuButton.GetComponent<Button>().clicked = false;
				if(!confirmationOn) {
					confirmationOn = true;
					EnableButtons(false, false);
					gameObject.AddComponent<ConfirmationPrompt>();
					GetComponent<ConfirmationPrompt>().InitPausePrompt("Menu", "RETURN TO MAIN MENU?");
				}
			}
			
			//Press Esc to unpause
			if(Input.GetKeyDown(KeyCode.Escape) && !confirmationOn && !optionsOn) {
				controller.pauseMenu = false;
				controller.Unpause();
				Implode();
			}
			
			// The countdown runs only after ResetButtons sets it; when it reaches 0 the buttons
			// become visible and clickable again.
			if(timer > 0) {
				timer--;
				
				if(timer <= 0) {
					EnableButtons(true, true);
				}
			}
		}
	}
	
	public void ResetButtons() {
		timer = buttonDelay;
	}
	
	/// <summary>
	/// show controls visibility and enable controls input; submenus hide with (false, false) and
	/// restore with (false, true) followed by ResetButtons.
	/// </summary>
	public void EnableButtons(bool enable, bool show) {
		ResumeButton.GetComponent<Button>().renderer.enabled = show;
		OptionsButton.GetComponent<Button>().renderer.enabled = show;
		RestartButton.GetComponent<Button>().renderer.enabled = show;
		MenuButton.GetComponent<Button>().renderer.enabled = show;
		ResumeButton.GetComponent<Button>().ButtonEnable = enable;
		OptionsButton.GetComponent<Button>().ButtonEnable = enable;
		RestartButton.GetComponent<Button>().ButtonEnable = enable;
		MenuButton.GetComponent<Button>().ButtonEnable = enable;
	}
	
	public void Implode() {
		Screen.showCursor = false;
		controller.ChangePlayerLayer("Default");
		foreach(Transform obj in controller.stage.transform) {
			obj.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		ResumeButton.GetComponent<Button>().Implode();
		OptionsButton.GetComponent<Button>().Implode();
		RestartButton.GetComponent<Button>().Implode();
		MenuButton.GetComponent<Button>().Implode();
		Destroy(this);
	}
}
