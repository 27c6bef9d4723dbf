using UnityEngine;

/// <summary>
/// The player in a cutscene: faces a side, plays an animation state, and walks that way in "Walk".
/// </summary>
public class CutscenePlayerBehavior : MonoBehaviour {
	public float speed = 2f;
	private bool facingLeft;
	private bool walking;

	public void Init(bool left, string animState) {
		facingLeft = left;
		// Scale x of 1 faces left and -1 faces right, as for the enemies.
		Vector3 scale = transform.localScale;
		scale.x = facingLeft ? 1 : -1;
		transform.localScale = scale;
		GetComponent<Animator>().Play(animState);
		walking = animState == "Walk";
	}

	void Update () {
		if(walking) {
			Vector3 pos = transform.position;
			pos.x += (facingLeft ? -speed : speed) * Time.deltaTime;
			transform.position = pos;
		}
	}
}
