/*
 * Smoothly follows the player in x and y once InitCamera has supplied the target, keeping the
 * camera's own z depth.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour 
{
	public GameObject player;
    private bool ready = false;

    public void InitCamera(GameObject playr)
    {
    	player = playr;
        ready = true;
    }

	private void FixedUpdate () {
        if (ready)
        {
		    Vector3 pos = new Vector3 (player.transform.position.x, player.transform.position.y, transform.position.z);
		    // Moves 1.5 * deltaTime of the remaining gap per physics step; with a 0.02 s step that
		    // is 3%, so the camera eases in and lags behind fast movement.
		    transform.position = Vector3.Lerp(transform.position, pos, 1.5f*Time.deltaTime);
        }
	}
}
