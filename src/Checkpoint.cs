/*
 * Moves the game controller's respawn position to this checkpoint when the player touches it, then
 * removes itself so it fires once.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Player") {
            GameObject.Find("_GameController").GetComponent<GameController>().
                spawnPos = transform.position;
            Destroy (gameObject);
		}	
	} 
}
