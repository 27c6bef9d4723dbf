/*
 * Destroys any object tagged "Smoke" that enters this trigger.
 */
using UnityEngine;

public class SmokeRemover : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.tag == "Smoke")
        {
            Destroy(col.gameObject);
        }
	}
}
