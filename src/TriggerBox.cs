/*
 * Shows DisplayText in the scene's "Prompt" GUIText while an object tagged Player is inside this
 * 2D trigger, and hides it on exit.
 */
using UnityEngine;

public class TriggerBox : MonoBehaviour
{
	
	public string DisplayText;
	public GUIText textGui;
	
	// Use this for initialization
	void Start ()
	{
		textGui = GameObject.Find ("Prompt").GetComponent<GUIText> ();
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			textGui.text = DisplayText;
			Commons.ShowText (textGui);
		}
	}
	
	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			Commons.HideText (textGui);
		}
	}
}
