/*
 * Static helpers that hide or show a GUIText by changing only the alpha of its color.
 */
using UnityEngine;

public class Commons : MonoBehaviour {
	public static void HideText(GUIText target) {
		Color textFade = target.color;
		textFade.a = 0.0f;
		target.color = textFade;
	}
	
	public static void ShowText(GUIText target) {
		Color textFade = target.color;
		textFade.a = 255.0f;
		target.color = textFade;
	}
}
