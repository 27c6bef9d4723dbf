using UnityEngine;

/// <summary>
/// Walks the player with the horizontal axis while it is not paused; it starts paused until the
/// intro ends.
/// </summary>
public class PlayerBehaviour : MonoBehaviour {
	public bool paused = true;
	public bool dead;
	public float xMove;
	public float moveSpeed = 3f;

	void Update () {
		if(!paused) {
			xMove = Input.GetAxis("Horizontal") * moveSpeed;
		}
		Vector3 pos = transform.position;
		pos.x += xMove * Time.deltaTime;
		transform.position = pos;
	}
}
