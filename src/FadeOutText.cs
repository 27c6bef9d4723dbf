/*
 * Fades a GUIText material out by frame count after Init, then destroys either the whole object or
 * just this component.
 */
using UnityEngine;

public class FadeOutText : MonoBehaviour
{

	private GUIText text;
	
	private bool isDone;
	private Color matCol;
	private Color newColor;
	private float fadeTimer;
	private float fadeDelay;
	private bool destroyOnFade;
	
	public void Init (float time, float delay, bool destroy)
	{
		fadeTimer = time;
		fadeDelay = delay;
		destroyOnFade = destroy;
		text = GetComponent<GUIText> ();
		matCol = text.material.color;
	}

	// Update is called once per frame
	void Update ()
	{
		// Until Init runs fadeTimer is zero, so Update does nothing; frames before the last
		// fadeDelay only count down.
		if (!isDone && fadeTimer > 0) {
			fadeTimer--;
			if (fadeTimer < fadeDelay) {
				float alpha = matCol.a * (fadeTimer / fadeDelay);
				newColor = new Color (matCol.r, matCol.g, matCol.b, alpha);
				text.material.SetColor ("_Color", newColor);
				if (fadeTimer <= 0) {
					isDone = true;
					if (destroyOnFade) {
						Destroy (gameObject);
					} else {
						Destroy (this);
					}
				}
			}
		}
	}
}
