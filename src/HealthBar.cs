using UnityEngine;

/// <summary>
/// The player's health; a hit makes the player blink, and the blink keeps smoke and hitboxes off
/// it for a moment. Running out of health loses the act.
/// </summary>
public class HealthBar : MonoBehaviour {
	public int health;

	public void ChangeHealth(int change) {
		health += change;
		if(change < 0 && !GetComponent<Blinking>()) {
			gameObject.AddComponent<Blinking>();
			GetComponent<Blinking>().Initialize(15, .05f);
		}
		PlayerBehaviour player = GetComponent<PlayerBehaviour>();
		if(health <= 0 && !player.dead) {
			player.dead = true;
			GameObject.Find("_GameController").GetComponent<GameController>().Lose();
		}
	}
}
