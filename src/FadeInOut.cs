/*
 * Runs the same frame-counted fade-in as FadeIn, then hands the object to a new FadeOut component
 * with the stored fade-out time, delay and destroy flag, and removes itself.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{
    private bool isDone;

    private Color matCol;
    private Color newColor;

    private float fadeTimer;
    private float fadeDelay;
    private float FadeoutTime;
    private float FadeoutDelay;
    private bool destroyOnFade;

    public void Init(float inTime, float inDelay, float outTime, float outDelay, bool destroy)
    {
        fadeTimer = inTime;
        fadeDelay = inDelay;
        FadeoutTime = outTime;
        FadeoutDelay = outDelay;
        destroyOnFade = destroy;
        matCol = Color.white;
    }

    void Update()
    {

        // If Init is never called or inTime is 0 or less, this block never runs and the component
        // stays attached doing nothing.
        if (!isDone && fadeTimer > 0)
        {
            fadeTimer--;
            if (fadeTimer < fadeDelay)
            {
                // Alpha grows by 1/fadeDelay each frame inside the window: with delay 60 it is
                // 1/60 when fadeTimer first drops to 59.
                float a = matCol.a * ((fadeDelay - fadeTimer) / fadeDelay);
                newColor = new Color(matCol.r, matCol.g, matCol.b, a);
                renderer.material.SetColor("_Color", newColor);
                if (fadeTimer <= 0)
                {
                    isDone = true;
                    gameObject.AddComponent<FadeOut>();
                    if (destroyOnFade)
                        gameObject.GetComponent<FadeOut>().Init(FadeoutTime, FadeoutDelay, true);
                    else
                        gameObject.GetComponent<FadeOut>().Init(FadeoutTime, FadeoutDelay, false);
                    Destroy(this);
                }
            }
        }
    }
}
