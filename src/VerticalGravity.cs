using UnityEngine;

public class VerticalGravity : MonoBehaviour
{
	private float currentVel, finalVel;
	private float grav = -6f;
	private Vector3 finalPos;
	public bool enable;
	
	void Update ()
	{
		if (enable) {
			// Velocity gains per-second gravity and position moves by velocity per second, so
			// the fall does not depend on frame rate; -6 falls as -0.1 per frame did at 60 fps.
			finalVel = currentVel + grav * Time.deltaTime;
			
			finalPos = transform.position;
			finalPos.y += finalVel * Time.deltaTime;
			
			transform.position = finalPos;
			currentVel = finalVel;
		}
	}
	
	public void Stop() {
		enable = false;
		currentVel = 0;
	}
}
