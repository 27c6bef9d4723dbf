/*
 * Short-lived damage area: it removes itself after 0.5 seconds, or at its first touch of a
 * Player-tagged collider with no Blinking component, which loses 2 health; triggered blocks a
 * second hit before Destroy takes effect.
 */
using UnityEngine;

public class HitboxBehaviour : MonoBehaviour {

	private int damage = -2;

	private float expirationTimer;
	private bool triggered;

	// Use this for initialization
	void Start () {
		expirationTimer = 0.5f;
		triggered = false;
	}
	
	// Update is called once per frame
	void Update () {
		expirationTimer -= Time.deltaTime;

		if (expirationTimer <= 0)
		{
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{ 
		if (collider.gameObject.tag == "Player" && ! triggered) 
		{
		if (! collider.gameObject.GetComponent<Blinking>()) 
			{
			collider.GetComponent<HealthBar>().ChangeHealth(damage);
			triggered = true;

			Destroy(this.gameObject);
			}
		}
	}
}
