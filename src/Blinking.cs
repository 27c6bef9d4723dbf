/*
 * Toggles the renderer once at Initialize, then once more per blink, blinkDuration seconds apart;
 * after the last blink it forces the renderer visible and removes itself.
 */
using UnityEngine;
using System.Collections;

public class Blinking : MonoBehaviour {
	public int blinks;
	public float blinkDuration;
	
	public void Initialize(int blink, float duration) {
		blinks = blink;
		blinkDuration = duration;
		transform.renderer.enabled = !transform.renderer.enabled;
		StartCoroutine(Blink());
	}
	
	IEnumerator Blink() {
		yield return new WaitForSeconds(blinkDuration);
		if(blinks > 0) {
			blinks--;
			transform.renderer.enabled = !transform.renderer.enabled;
			StartCoroutine(Blink());
		}
		else {
			transform.renderer.enabled = true;
			Destroy(this);
		}
	}
}
