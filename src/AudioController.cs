/*
 * Keeps global lists of sound-emitting objects. On each physics step while Updating is true, it
 * sets volume and stereo pan for positional sources from their 2D distance to the registered
 * player, then applies the flat sfxVol and bgmVol to non-positional sounds and music. Objects
 * register themselves through the Add methods and unregister through the Remove methods.
 * InitPlayer has to run before Updating is turned on, because the update reads the player's
 * transform. ClearObjects mutes the sources, stops updating and empties all three lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioController : MonoBehaviour 
{
    public static List<GameObject> AudioObjects = new List<GameObject>();
    public static List<GameObject> Non3DAudio = new List<GameObject>();
    public static List<GameObject> BGM = new List<GameObject>();
    public static float sfxVol = 1f;
    public static float bgmVol = 1f;
	/// <summary>
	/// The listener position for every positional source; set only through InitPlayer.
	/// </summary>
	private static GameObject player;
    /// <summary>
    /// Gate for FixedUpdate; while false, no volumes or pans are recalculated.
    /// </summary>
    public static bool Updating;

    /// <summary>
    /// Distance in world units at and beyond which a positional source is silent; volume falls off
    /// linearly up to it.
    /// </summary>
    public static float VolCutOff = 7.0f;
    /// <summary>
    /// Horizontal offset in world units at which pan reaches fully left or right.
    /// </summary>
    public static float PanCutOff = 5.0f;

    public static void AddObject(GameObject obj)
    {
        AudioObjects.Add(obj);
    }

    public static void RemoveObject(GameObject obj)
    {
        AudioObjects.Remove(obj);
    }

    public static void AddNon3DObject(GameObject obj)
    {
        Non3DAudio.Add(obj);
    }

    public static void RemoveNon3DObject(GameObject obj)
    {
        Non3DAudio.Remove(obj);
    }

    public static void AddBGM(GameObject obj)
    {
        BGM.Add(obj);
    }

    public static void RemoveBGM(GameObject obj)
    {
        BGM.Remove(obj);
    }

    public static void InitPlayer(GameObject obj)
    {
        player = obj;
    }

	private void FixedUpdate()
	{
        if (Updating)
        {
            Vector3 PlayerPos = player.transform.position;
            for (int i = 0; i < AudioObjects.Count; i++)
            {
                // A destroyed GameObject tests false through Unity's overloaded bool conversion,
                // so dead entries take the else branch and are dropped from the list.
                if (AudioObjects[i])
                {
                    Vector3 AudioPos = AudioObjects[i].transform.position;
                    // Only x and y count, so depth differences between the player and the source
                    // do not affect loudness.
                    float Distance = GetDistance(PlayerPos.x, PlayerPos.y, 
                                                 AudioPos.x, AudioPos.y);
                    if (Distance >= VolCutOff)
                    {
                        AudioObjects[i].audio.volume = 0.0f;
                    }
                    else
                    {
                        // Example: Distance 3.5 with VolCutOff 7 and sfxVol 1 gives (1 - 0.5) * 1
                        // = 0.5.
                        AudioObjects[i].audio.volume = (1 - Distance / VolCutOff) * sfxVol;
                    }
                    // A positive value means the source lies left of the player, which gives a
                    // negative (left) pan below.
                    float PanDif = PlayerPos.x - AudioPos.x;
                    if (PanDif > 0)
                    {
                        if (Mathf.Abs(PanDif) < PanCutOff)
                        {
                            // Example: PanDif 2.5 with PanCutOff 5 gives pan -0.5; at 5 or more
                            // the else branch clamps it to -1.
                            AudioObjects[i].audio.pan = -(PanDif / PanCutOff);
                        }
                        else
                        {
                            AudioObjects[i].audio.pan = -1.0f;
                        }
                    }
                    else if (PanDif < 0)
                    {
                        if (Mathf.Abs(PanDif) < PanCutOff)
                        {
                            AudioObjects[i].audio.pan = -(PanDif / PanCutOff);
                        }
                        else
                        {
                            AudioObjects[i].audio.pan = 1.0f;
                        }
                    }
                    else
                    {
                        AudioObjects[i].audio.pan = 0;
                    }
                }
                else
                {
                    AudioObjects.Remove(AudioObjects[i]);
                }
            }
            UpdateVolumes();
        }
    }

    /// <summary>
    /// Public, so it can also be called directly after sfxVol or bgmVol change.
    /// </summary>
    public static void UpdateVolumes()
    {
        for (int i = 0; i < Non3DAudio.Count; i++)
        {
            Non3DAudio[i].audio.volume = sfxVol;
        }
        for (int i = 0; i < BGM.Count; i++)
        {
            BGM[i].audio.volume = bgmVol;
        }
    }

    public static void ClearObjects()
    {
        // Cleared first so FixedUpdate stops writing to these sources while they are being muted
        // and removed.
        Updating = false;

        for (int i = 0; i < AudioObjects.Count; i ++)
        {
            if (AudioObjects[i])
            {
                AudioObjects[i].audio.volume = 0;
            }
        }

        for (int i = 0; i < Non3DAudio.Count; i++)
        {
            if (Non3DAudio[i])
            {
                Non3DAudio[i].audio.volume = 0;
            }
        }
      
        // Removing index 0 until the count reaches zero empties the list whether or not entries
        // are destroyed.
        while (AudioObjects.Count > 0)
        {
            RemoveObject(AudioObjects[0]);
        }

        while (Non3DAudio.Count > 0)
        {
            RemoveNon3DObject(Non3DAudio[0]);
        }

        while (BGM.Count > 0)
        {
            RemoveBGM(BGM[0]);
        }
    }

	private static float GetDistance(float x1, float y1,
	                                 float x2, float y2)
	{
		return Mathf.Sqrt(Mathf.Pow(x1 - x2, 2) + Mathf.Pow(y1 - y2, 2));
	}
}
