/*
 * Plays its audio at the effects volume, then destroys itself after three seconds.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

    float killtime = 3f;

    void Start () 
    {
        audio.volume = AudioController.sfxVol;
        audio.Play();

        Destroy(this.gameObject, killtime);
    }

}
