/*
 * A vine barrier that, on its first Burn call, plays its sound, blinks and starts the fire effect.
 * After killTime it unregisters from audio updates and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class VinewallBehavior : MonoBehaviour
{
    ParticleSystem firePS;
    public AudioClip burning;

    public bool burned;
    public float killTime = 1.5f;

    void Start()
    {
        burned = false;
        // Expects a child named "FirePS" with a ParticleSystem; without it, Start throws and the
        // fire effect is never set.
        firePS = transform.FindChild("FirePS").GetComponent<ParticleSystem>();
        AudioController.AddObject(gameObject);
    }

    public void Burn()
    {
        // The burned flag stops a second Burn from restarting the effects or scheduling another
        // Implode.
        if (!burned)
        {
            burned = true;

            audio.PlayOneShot(burning);
            gameObject.AddComponent<Blinking>();
            GetComponent<Blinking>().Initialize(30, .05f);
            firePS.Play();

            StartCoroutine(Implode());
        }
    }

    IEnumerator Implode()
    {
        yield return new WaitForSeconds(killTime);
        AudioController.RemoveObject(gameObject);
        Destroy(gameObject);
    }
}
