/*
 * Fades the GUIText material in once Init is called, counting frames down and then removing this
 * component.
 */
using UnityEngine;

public class FadeInText : MonoBehaviour
{

	private GUIText text;
	
	private bool isDone;
	private Color matCol;
	private Color newColor;
	private float fadeTimer;
	private float fadeDelay;

	public void Init (float time, float delay)
	{
		fadeTimer = time;
		fadeDelay = delay;
		text = GetComponent<GUIText> ();
		matCol = text.material.color;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!isDone && fadeTimer > 0) {
			fadeTimer--;
			if (fadeTimer < fadeDelay) {
				// Alpha rises linearly over the last fadeDelay frames; with delay 10, timer 9
				// gives a tenth of the original alpha and timer 0 gives all of it.
				float alpha = matCol.a * ((fadeDelay - fadeTimer) / fadeDelay);
				newColor = new Color (matCol.r, matCol.g, matCol.b, alpha);
				text.material.SetColor ("_Color", newColor);
				if (fadeTimer <= 0) {
					isDone = true;
					Destroy (this);
				}
			}
		}
	}
}
