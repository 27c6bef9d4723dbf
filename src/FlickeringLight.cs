using UnityEngine;

/// <summary>
/// While Flickering, the light's intensity jumps each frame to a random value near the intensity
/// it had at Start.
/// </summary>
public class FlickeringLight : MonoBehaviour {
	public bool Flickering = true;
	private float flicker = 0.2f;
	private float baseIntensity;

	void Start () {
		baseIntensity = GetComponent<Light>().intensity;
	}

	void Update () {
		if(Flickering) {
			GetComponent<Light>().intensity = baseIntensity + Random.Range(-flicker, flicker);
		}
	}
}
