/*
 * Ramps the material's _Color alpha up to 1 over the final fadeDelay frames of a per-frame
 * fadeTimer countdown, then removes itself. With Init(120, 240) the first alpha is (240 - 119) /
 * 240, about 0.5.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {
	private bool isDone;
	private Color matCol;
	private Color newColor;
	
	private float fadeTimer;
	private float fadeDelay;
	
	public void Init(float time, float delay) {
		fadeTimer = time;
		fadeDelay = delay;
		matCol = Color.white;
	}
	
	void Update() {
		if(!isDone && fadeTimer > 0) {
			fadeTimer--;
			if(fadeTimer < fadeDelay) {
				float a = matCol.a * ((fadeDelay - fadeTimer) / fadeDelay);
				newColor = new Color(matCol.r, matCol.g, matCol.b, a);
				renderer.material.SetColor("_Color", newColor);
				if(fadeTimer <= 0) {
					isDone = true;
					Destroy(this);
				}
			}
		}
	}
}
