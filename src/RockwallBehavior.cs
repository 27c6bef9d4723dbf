/*
 * A breakable wall that, when Explode is first called, plays its sound and blinks. After killTime
 * it destroys its linked spawner if one is set, unregisters from AudioController and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class RockwallBehavior : MonoBehaviour 
{
    public bool exploded;
    public float killTime = 1.5f;
    public GameObject spawner;

    void Start () {
        exploded = false;
        AudioController.AddObject(gameObject);
	}

    public void Explode()
    {
        // The exploded flag makes repeated calls no-ops, so Kill is scheduled only once.
        if (!exploded)
        {
            exploded = true;

            audio.Play();
            gameObject.AddComponent<Blinking>();
            GetComponent<Blinking>().Initialize(30, .05f);
            StartCoroutine(Kill());
        }      
    }

    IEnumerator Kill()
    {
        yield return new WaitForSeconds(killTime);
        if (spawner)
        {
            Destroy(spawner);
        }
        AudioController.RemoveObject(gameObject);
        Destroy(gameObject);
    }
}
