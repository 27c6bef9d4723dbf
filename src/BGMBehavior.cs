/*
 * Fades a background music AudioSource in toward AudioController.bgmVol, or out from its current
 * volume, one step per frame. Each fade takes the object out of AudioController with RemoveBGM and
 * adds it back with AddBGM when the fade ends.
 */
using UnityEngine;

public class BGMBehavior : MonoBehaviour {
	private AudioSource audioSrc;
	private float timeDecay = 0.0167f;
	
	private float timer;
	private float audioFadeIn = 5.0f;
	private float audioFadeOut = 2.0f;
	private float currentVol;
	public bool musicFadeOut;
	public bool musicFadeIn;
	
	void Awake() {
		AudioController.AddBGM(gameObject);
		audioSrc = gameObject.GetComponent<AudioSource>();
	}
	
	void Update() {
		if(musicFadeIn) {
			// The step is a fixed 0.0167 per frame, so a 5-second fade-in takes about 300 frames
			// to reach full volume.
			timer += timeDecay;
			audioSrc.volume = (timer / audioFadeIn) * AudioController.bgmVol;
			
			if(audioSrc.volume >= AudioController.bgmVol) {
				musicFadeIn = false;
				audioSrc.volume = AudioController.bgmVol;
				AudioController.AddBGM(gameObject);
			}
		}
		if(musicFadeOut) {
			timer -= timeDecay;
			audioSrc.volume = (timer / audioFadeOut) * currentVol;
			
			if(audioSrc.volume <= 0.0f) {
				musicFadeOut = false;
				audioSrc.Stop();
				AudioController.AddBGM(gameObject);
			}
		}
	}
	
	//Time in seconds to fade in
	public void BGMFadeIn(float In = 5.0f) {
		AudioController.RemoveBGM(gameObject);
		audioFadeIn = In;
		audioSrc.volume = 0.0f;
		audioSrc.Play();
		timer = 0.0f;
		musicFadeOut = false;
		musicFadeIn = true;
	}
	
	//Time in seconds to fade out
	public void BGMFadeOut(float Out = 2.0f) {
		// Nothing happens when the source is already silent; otherwise volume falls from its
		// current level to zero, then playback stops.
		if(audioSrc.volume > 0.0f) {
			AudioController.RemoveBGM(gameObject);
			currentVol = audioSrc.volume;
			audioFadeOut = Out;
			timer = audioFadeOut;
			musicFadeIn = false;
			musicFadeOut = true;
		}
	}
}
