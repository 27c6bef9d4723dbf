/*
 * A sprite button that loads three sprites named after its label, swaps between them by mode each
 * frame, and reports a press through the public clicked flag. Hovering calls ActivateButton, which
 * sets hover mode and starts a frame countdown. While in hover, Enter or a left click sets active
 * mode and spawns one of two click-sound objects, chosen by transition. When the countdown ends,
 * ResetButton returns to normal mode. InitButton must run first, since it sets ButtonEnable.
 */
using UnityEngine;

public class Button : MonoBehaviour {

    /// <summary>
    /// Number of Update calls the hover or active state lasts; with 5, ResetButton runs on the
    /// fifth Update after the timer is set.
    /// </summary>
    private int buttonResetDelay = 5;

    private Sprite normal;
    private Sprite hover;
    private Sprite activeSp;

    public string ButtonName;

    public int mode; // 1-normal, 2-hover, 3-active

    private int timer = 0;

    /// <summary>
    /// True from ActivateButton until ResetButton, so OnMouseOver cannot restart hover during a
    /// countdown.
    /// </summary>
    bool reset = false;

    /// <summary>
    /// Set on a press and never cleared in this class.
    /// </summary>
    public bool clicked = false;
    private bool mouseOver = false;

    public bool ButtonEnable = false;

    public bool transition = false;

    public AudioClip hoverAudio;

    public GameObject clickAudioObj;
    public GameObject clickAudioObj2;

    public void InitButton(string label, bool transit = false)
    {
        ButtonName = label;

        // load sprites from resources
        normal = (Sprite)Resources.Load(ButtonName + "_Normal", typeof(Sprite));
        hover = (Sprite)Resources.Load(ButtonName + "_Hover", typeof(Sprite));
        activeSp = (Sprite)Resources.Load(ButtonName + "_Active", typeof(Sprite));

        // set button sprite
        GetComponent<SpriteRenderer>().sprite = normal;

        // Matched by RemoveNon3DObject in Implode.
        AudioController.AddNon3DObject(gameObject);
        audio.volume = AudioController.sfxVol;

        transition = transit;

        mode = 1;

        ButtonEnable = true;
    }

    void OnMouseOver()
    {
        // Once the countdown resets, a pointer still over the button re-enters hover on the next
        // call.
        if (mode < 2 && !reset && ButtonEnable)
        {
            ActivateButton();
            mouseOver = true;
        }
    }

    // control button animation
    void Update()
    {
        // reset sprite between hover and normal
        switch (mode)
        {
            // normal setting is here as a fail-safe, not all settings will be applied all frames
            case 1:
                if (GetComponent<SpriteRenderer>().sprite != normal)
                {
                    GetComponent<SpriteRenderer>().sprite = normal;
                }
                break;

            // handles sprite update and plays the hover sound
            case 2:
                if (GetComponent<SpriteRenderer>().sprite != hover)
                {
                    GetComponent<SpriteRenderer>().sprite = hover;
                    // The sound plays only when the sprite changes, so once per entry into hover.
                    audio.PlayOneShot(hoverAudio);
                }
                break;

            case 3:
                if (GetComponent<SpriteRenderer>().sprite != activeSp)
                {
                    GetComponent<SpriteRenderer>().sprite = activeSp;
                }
                break;

            case 0:
                break;
        }

        // console activation
        if (Input.GetKeyDown(KeyCode.Return) && mode == 2 && ButtonEnable)
        {
            clicked = true;
            mode = 3; // go straight into an active state

            // Restarting the countdown shows the active sprite for buttonResetDelay frames before
            // returning to normal.
            timer = buttonResetDelay;

            switch(transition)
            {
                case true:
                    Instantiate(clickAudioObj, transform.position, Quaternion.identity);
                    break;
                case false:
                    Instantiate(clickAudioObj2, transform.position, Quaternion.identity);
                    break;
            }
            
        }
        // mouse activation
        if (Input.GetMouseButtonDown (0) && mouseOver && mode == 2 && ButtonEnable)
        {
            clicked = true;
            mode = 3; // go straight into an active state

            timer = buttonResetDelay;

            switch (transition)
            {
                case true:
                    Instantiate(clickAudioObj, transform.position, Quaternion.identity);
                    break;
                case false:
                    Instantiate(clickAudioObj2, transform.position, Quaternion.identity);
                    break;
            }
        }

        // Shared by hover and active states.
        if (timer > 0)
        {
            timer--;

            if (timer <= 0)
            {
                ResetButton();
            }
        }
    }

    public void ActivateButton()
    {
        mode = 2;

        reset = true;

        timer = buttonResetDelay;
    }

    // called from update
    void ResetButton()
    {
        mode = 1;
        reset = false;
        mouseOver = false;
    }

    // shows or hides the button and toggles its input
    public void EnableButton(bool input)
    {
        ButtonEnable = input;
        // Disabling also hides the sprite.
        renderer.enabled = input;
    }

    public void Implode()
    {
        // unregister from audiocontroller
        AudioController.RemoveNon3DObject(gameObject);

        Destroy(gameObject);
    }
}
