using UnityEngine;

/// <summary>
/// The torch the player carries: the Light on the player object.
/// </summary>
public class PlayerLightController : MonoBehaviour {
	public bool onTorch;

	public void DropTorch(bool putOut) {
		onTorch = false;
		if(putOut) {
			GetComponent<Light>().intensity = 0;
		}
	}
}
