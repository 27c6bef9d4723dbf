using UnityEngine;

public class VerticalGravity : MonoBehaviour
{
	private float currentVel, finalVel;
	private float grav = -0.1f;
	private Vector3 finalPos;
	public bool enable;
	
	void Update ()
	{
		if (enable) {
			// Velocity gains per-second gravity, but position moves by velocity each frame, so
			// fall speed depends on frame rate.
			finalVel = currentVel + grav * Time.deltaTime;
			
			finalPos = transform.position;
			finalPos.y += finalVel;
			
			transform.position = finalPos;
			currentVel = finalVel;
		}
	}
	
	public void Stop() {
		enable = false;
		currentVel = 0;
	}
}
