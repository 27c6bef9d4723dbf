/*
 * Yes/No prompt added at runtime to a MainMenu or PauseMenu object. An Init method spawns both
 * buttons and writes the label into the scene's "Confirmation" GUIText. Update then polls the
 * buttons and acts on the type string "Quit", "Restart" or "Menu". Implode removes the buttons,
 * hides the header and destroys this component.
 */
using UnityEngine;

public class ConfirmationPrompt : MonoBehaviour {
	public GameObject button;
	
	private GameObject Yes;
	private GameObject No;
	private GUIText header;
	private Vector3 YesPos = new Vector3(-1.5f, -0.5f, 10);
	private Vector3 NoPos = new Vector3(1.5f, -0.5f, 10);
	public string type;
	public string title;
	
	/// <summary>
	/// Set only at the end of an Init method, so Update ignores the buttons until they exist.
	/// </summary>
	private bool ready;
	
	public void InitMenuPrompt(string name, string label) {
		type = name;
		title = label;
		button = GetComponent<MainMenu>().button;
		Yes = (GameObject)Instantiate(button, YesPos, Quaternion.identity);
		Yes.GetComponent<Button>().InitButton("Yes", true);
		Yes.renderer.sortingLayerName = "GUI";
		Yes.transform.parent = transform;
		No = (GameObject)Instantiate(button, NoPos, Quaternion.identity);
		No.GetComponent<Button>().InitButton("No", false);
		No.renderer.sortingLayerName = "GUI";
		No.transform.parent = transform;
		
		header = GameObject.Find("Confirmation").GetComponent<GUIText>();
		header.text = label;
		Commons.ShowText(header);
		ready = true;
	}
	
	public void InitPausePrompt(string name, string label) {
		type = name;
		title = label;
		button = GetComponent<PauseMenu>().button;
		Vector3 spawnPos = Camera.main.transform.position;
		spawnPos.z = 0;
		// Buttons spawn at the camera position with z set to 0, then are reparented to this
		// object's parent so YesPos and NoPos act as local offsets.
		Yes = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		Yes.transform.parent = transform.parent;
		Yes.transform.localPosition = YesPos;
		Yes.GetComponent<Button>().InitButton("Yes", true);
		Yes.renderer.sortingLayerName = "GUI";
		No = (GameObject)Instantiate(button, spawnPos, Quaternion.identity);
		No.transform.parent = transform.parent;
		No.transform.localPosition = NoPos;
		No.GetComponent<Button>().InitButton("No", false);
		No.renderer.sortingLayerName = "GUI";
		
		header = GameObject.Find("Confirmation").GetComponent<GUIText>();
		header.text = label;
		Commons.ShowText(header);
		ready = true;
	}
	
	void Update() {
		if(ready) {
			//Yes Button
			if(Yes.GetComponent<Button>().clicked) {
				// The clicked flag is cleared first so the same click is not handled again next
				// frame; any type other than the three listed only closes the prompt.
				Yes.GetComponent<Button>().clicked = false;
				if(type == "Quit") {
					GetComponent<MainMenu>().QuitGame();
				}
				else if(type == "Restart") {
					// Restart and Menu expect GameController and PauseMenu on this same object,
					// and close the pause menu as well.
					GetComponent<GameController>().Restart(true);
					GetComponent<PauseMenu>().Implode();
				}
				else if(type == "Menu") {
					GetComponent<GameController>().MainMenu(true);
					GetComponent<PauseMenu>().Implode();
				}
				Implode();
			}
			//No Button
			if(No.GetComponent<Button>().clicked) {
				No.GetComponent<Button>().clicked = false;
				// Declining hands control back to the host menu: its buttons are shown but
				// disabled, re-enabled after its delay, and confirmationOn is cleared so the
				// prompt can open again.
				if(type == "Quit") {
					MainMenu main = GetComponent<MainMenu>();
					main.halfTone.renderer.enabled = false;
					main.EnableButtons(false, true);
					main.StartCoroutine(main.ResetButtons());
					main.confirmationOn = false;
				}
				else if(type == "Restart" || type == "Menu") {
					PauseMenu pause = GetComponent<PauseMenu>();
					pause.EnableButtons(false, true);
					pause.ResetButtons();
					pause.confirmationOn = false;
				}
				Implode();
			}
		}
	}
	
	public void Implode() {
		Yes.GetComponent<Button>().Implode();
		No.GetComponent<Button>().Implode();
		Commons.HideText(header);
		Destroy(this);
	}
}
