/*
 * Makes a smoke puff rise steadily while pulsing its scale, and removes it after it damages a
 * player.
 */
using UnityEngine;

public class SmokeBehavior : MonoBehaviour
{
    public float speed = .5f;
    float scaleSpeed = .005f;
    float maxDisplace = .1f;
    bool scalingUp = false;

    void FixedUpdate()
    {
        Vector3 pos = transform.position;
        pos.y += speed * Time.deltaTime;
        transform.position = pos;

        Vector3 scale = transform.localScale;
        if (scalingUp)
        {
            scale.x += scaleSpeed;
            scale.y += scaleSpeed;
            // Scale swings between 0.9 and 1.1 in steps of 0.005; from 1 it shrinks for 20 steps,
            // then takes 40 to grow back to 1.1.
            if (scale.x >= 1f + maxDisplace)
                scalingUp = false;
        }
        else
        {
            scale.x -= scaleSpeed;
            scale.y -= scaleSpeed;
            if (scale.x <= 1f - maxDisplace)
                scalingUp = true;
        }
        transform.localScale = scale;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") &&
            !other.gameObject.GetComponent<Blinking>())
        {
            HealthBar playerHP = other.gameObject.GetComponent<HealthBar>();
            playerHP.ChangeHealth(-1);
            Destroy(gameObject);
        }
    }
}
