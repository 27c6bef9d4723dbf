using UnityEngine;

/// <summary>
/// Scrolling credits that rise at speed units per second until they reach endingPos.y, and close on
/// any key.
/// </summary>
public class Credits : MonoBehaviour {
	private Vector3 endingPos;
	public float speed;
	private bool ready;
	private bool isMenuCredits;
	private bool isEndingCredits;
	public MainMenu main;
	public GameController controller;
	
	private bool bgmFaded;

	public void Init(bool menu, bool ending, Vector3 end) {
		isMenuCredits = menu;
		isEndingCredits = ending;
		endingPos = end;
		bgmFaded = false;
		ready = true;
	}
	
	/// <summary>
	/// Runs each frame so no key press is missed; Time.deltaTime keeps the scroll speed from
	/// depending on frame rate.
	/// </summary>
	void Update() {
		if(ready) {
			Vector3 pos = transform.position;
			pos.y += speed * Time.deltaTime;
			transform.position = pos;
		}
		
		//Stop when the credits text has reached the end position
		if(transform.position.y >= endingPos.y) {
			ready = false;
		}
		
		//Delete on key press
		if(Input.anyKeyDown) {
			// Menu credits hand input back to the main menu; ending credits fade their music and
			// move the game on.
			if(isMenuCredits) {
				main.halfTone.renderer.enabled = false;
				main.EnableButtons(false, true);
				main.StartCoroutine(main.ResetButtons());
				main.creditsOn = false;
			}
			if(isEndingCredits) {
				if(!bgmFaded) {
					controller.bgmCredits.GetComponent<BGMBehavior>().BGMFadeOut(2.0f);
					bgmFaded = true;
				}
				controller.AdjustState(2, 30);
			}
			Destroy(gameObject);
		}
	}
}
