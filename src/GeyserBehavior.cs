/*
 * Periodically releases a damaging smoke object above the geyser, preceded by a short warning
 * particle burst. After smokeStartDelay, GeyserLoop restarts itself every smokeDelay seconds, and
 * each cycle also starts a GeyserAlert. With smokeDelay 4, for example, the alert fires at 3 s and
 * the smoke at 4 s. Setting run to false stops the chain at its next check, and
 * TriggerGeyser(true) releases smoke at once and starts a new chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GeyserBehavior : MonoBehaviour 
{
    public GameObject smoke;
    public GameObject smokePS;

    public float smokeDelay = 4f;
    public float smokeStartDelay;
    public float smokeDisplace = .5f;
    public float smokePSDisplace = .2f;
    public bool run;

    public AudioClip smokeAlert;
    public AudioClip smokeRelease;

	void Start () 
	{
		run = true;
        // Registers with AudioController so the alert and release sounds get distance-based volume
        // and pan.
        AudioController.AddObject(gameObject);
        StartCoroutine(GeyserStart());
    }

    void NewSmoke()
    {
        audio.PlayOneShot(smokeRelease);

        Vector3 smokePos = transform.position;
        smokePos.y += smokeDisplace;
        GameObject newSmoke = Instantiate(smoke, smokePos, Quaternion.identity)
                                as GameObject;
        newSmoke.name = "Smoke";
    }

    void NewSmokePS()
    {
        audio.PlayOneShot(smokeAlert);

        Vector3 smokePSPos = transform.position;
        smokePSPos.y += smokePSDisplace;
        GameObject newSmokePS = Instantiate(smokePS, smokePSPos, Quaternion.identity)
                                as GameObject;
        newSmokePS.particleSystem.renderer.sortingLayerName = "PS";
        Destroy(newSmokePS, 1);
    }

    IEnumerator GeyserStart()
    {
        yield return new WaitForSeconds(smokeStartDelay);
        StartCoroutine(GeyserLoop());
        StartCoroutine(GeyserAlert());
    }

    IEnumerator GeyserLoop()
    {
        yield return new WaitForSeconds(smokeDelay);
        if (run)
        {
            NewSmoke();
            StartCoroutine(GeyserLoop());
            StartCoroutine(GeyserAlert());
        }
    }

    IEnumerator GeyserAlert()
    {
        // Waits one second less than the loop delay, so the warning comes one second before each
        // release.
        yield return new WaitForSeconds(smokeDelay - 1);
        if (run)
            NewSmokePS();
    }

    public void TriggerGeyser(bool trigger)
    {
        run = trigger;
        if (run)
        {
            NewSmoke();
            StartCoroutine(GeyserLoop());
            StartCoroutine(GeyserAlert());
        }
    }
}
