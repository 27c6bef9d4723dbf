/*
 * Fades a renderer's material out by frame count after Init. At zero it either removes just this
 * component, or unregisters the object from the AudioController list holding it and destroys the
 * whole object.
 */
using System;
using UnityEngine;

public class FadeOut : MonoBehaviour
{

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
		matCol = renderer.material.color;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!isDone && fadeTimer > 0) {
			fadeTimer--;
			if (fadeTimer < fadeDelay) {
				// Alpha falls from the original value to zero over the last fadeDelay frames; with
				// delay 10, timer 5 gives half.
				float alpha = matCol.a * (fadeTimer / fadeDelay);
				newColor = new Color (matCol.r, matCol.g, matCol.b, alpha);
				renderer.material.SetColor ("_Color", newColor);
				if (fadeTimer <= 0) {
					isDone = true;
					if (destroyOnFade) {
						// Only the first list found to contain the object, in this order, is
						// cleaned before destruction.
						if (AudioController.AudioObjects.Contains (gameObject)) {
							AudioController.RemoveObject (gameObject);
						} else if (AudioController.Non3DAudio.Contains (gameObject)) {
							AudioController.RemoveNon3DObject (gameObject);
						} else if (AudioController.BGM.Contains (gameObject)) {
							AudioController.RemoveBGM (gameObject);
						}
						Destroy (gameObject);
					} else {
						Destroy (this);
					}
				}
			}
		}
	}
}
