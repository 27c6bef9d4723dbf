/*
 * Checks the level's hazards and helpers by spawning prefab copies beside the player or by sending
 * messages to scene objects: checkpoints, the tutorial prompt, the geyser and its smoke, the
 * exploding rockwall, the burning vinewall and the falling rock. Spawn copies through
 * Object.Instantiate, which names the copy "Name(Clone)" and runs its scripts' Awake before
 * returning.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
	static GameObject Spawn(GameObject prefab, Vector3 at)
	{
		return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
	}

	[Fact]
	public void CheckpointSetsSpawnPointAndGoesAndARestartStartsThere()
	{
		Play.Act(1);
		// Sixty walking frames take the player from 2.5 to 5.5. By then the spawn point is (6,
		// 1.5) and the checkpoint is gone, and a restart followed by 152 frames puts the player at
		// that point.
		Play.Walk(60);
		Assert.Equal((6f, 1.5f), (Play.Game.spawnPos.x, Play.Game.spawnPos.y));
		Assert.Null(GameObject.Find("Checkpoint"));
		Play.Game.Restart(false);
		Play.Frames(152);
		Assert.Equal((6f, 1.5f), (Play.Player.transform.position.x, Play.Player.transform.position.y));
	}

	[Fact]
	public void PromptShowsInTriggerBoxAndHidesOnLeaving()
	{
		Play.Act(1);
		Play.Frames(1);
		GUIText prompt = Play.Get<GUIText>("Prompt");
		Assert.Equal("WALK WITH THE ARROW KEYS", prompt.text);
		Assert.Equal(1f, prompt.color.a);
		// Forty frames carry the player to 4.5, leaving the trigger box, and the prompt's alpha
		// drops to 0.
		Play.Walk(40);
		Assert.Equal(0f, prompt.color.a);
	}

	[Fact]
	public void GeyserPuffsSmokeAfterItsWarningUntilStopped()
	{
		Play.Act(1, introDone: false);
		// The smoke particles first appear between frames 235 and 245, along with the alert sound.
		// Sixty frames later they give way to the Smoke object. After TriggerGeyser false, 600
		// frames pass with neither present.
		Play.Frames(235);
		Assert.Null(GameObject.Find("SmokePS(Clone)"));
		Play.Frames(10);
		Assert.True(GameObject.Find("SmokePS(Clone)").particleSystem.isPlaying);
		Assert.Equal("SmokeAlert", Play.Get<AudioSource>("Geyser").lastPlayed.name);
		Assert.Null(GameObject.Find("Smoke"));
		Play.Frames(60);
		Assert.NotNull(GameObject.Find("Smoke"));
		Assert.Null(GameObject.Find("SmokePS(Clone)"));
		GameObject.Find("Geyser").SendMessage("TriggerGeyser", false);
		Play.Frames(600);
		Assert.Null(GameObject.Find("Smoke"));
		Assert.Null(GameObject.Find("SmokePS(Clone)"));
	}

	[Fact]
	public void SmokeHurtsOnceNotWhileBlinkingAndSmokeRemoverClearsIt()
	{
		Play.Act(1, introDone: false);
		Play.Frames(1);
		GameObject smoke = GameObject.Find("Geyser").GetComponent<GeyserBehavior>().smoke;
		HealthBar health = Play.Player.GetComponent<HealthBar>();
		// Each smoke copy hurts for 1 and destroys itself, and the hit adds Blinking. While
		// Blinking is there, a second copy does no harm and stays. A copy placed at the
		// SmokeRemover is destroyed within a frame.
		GameObject first = Spawn(smoke, Play.Player.transform.position);
		Play.Frames(1);
		Assert.Equal(9, health.health);
		Assert.False(first);
		Assert.NotNull(Play.Player.GetComponent<Blinking>());
		GameObject second = Spawn(smoke, Play.Player.transform.position);
		Play.Frames(1);
		Assert.Equal(9, health.health);
		Assert.True(second);
		GameObject cleared = Spawn(smoke, GameObject.Find("SmokeRemover").transform.position);
		Play.Frames(1);
		Assert.False(cleared);
	}

	[Fact]
	public void RockwallExplodesAndGoesWithItsSpawner()
	{
		Play.Act(1, introDone: false);
		Play.Frames(1);
		GameObject rockwall = GameObject.Find("Rockwall");
		// Explode is sent twice, yet the wall still survives 89 frames. It is gone by frame 91
		// together with the RockSpawner, and it no longer counts among the audio objects.
		rockwall.SendMessage("Explode");
		rockwall.SendMessage("Explode");
		Assert.True(rockwall.audio.isPlaying);
		Assert.NotNull(rockwall.GetComponent<Blinking>());
		Play.Frames(89);
		Assert.True(rockwall);
		Play.Frames(2);
		Assert.False(rockwall);
		Assert.Null(GameObject.Find("RockSpawner"));
		Assert.DoesNotContain(rockwall, AudioController.AudioObjects);
	}

	[Fact]
	public void VinewallBurnsAndGoes()
	{
		Play.Act(1, introDone: false);
		Play.Frames(1);
		GameObject vinewall = GameObject.Find("Vinewall");
		vinewall.SendMessage("Burn");
		Assert.True(Play.Get<ParticleSystem>("FirePS").isPlaying);
		Assert.Equal("Burning", vinewall.audio.lastPlayed.name);
		Play.Frames(91);
		Assert.False(vinewall);
		Assert.Null(GameObject.Find("FirePS"));
	}

	[Fact]
	public void VerticalGravityFallsAndStopHoldsIt()
	{
		Play.Act(1, introDone: false);
		Transform rock = GameObject.Find("FallingRock").transform;
		Play.Frames(30);
		// The second 30 frames of the fall cover more distance than the first, so the rock
		// accelerates. After Stop, and while paused, its y does not change.
		float y = rock.position.y;
		Assert.True(y < 6);
		Play.Frames(30);
		Assert.True(rock.position.y < y - (6 - y));
		rock.gameObject.SendMessage("Stop");
		y = rock.position.y;
		Play.Frames(30);
		Assert.Equal(y, rock.position.y);
	}

	[Fact]
	public void VerticalGravityHoldsWhilePaused()
	{
		Play.Act(1);
		Play.Pause();
		Transform rock = GameObject.Find("FallingRock").transform;
		float y = rock.position.y;
		Play.Frames(30);
		Assert.Equal(y, rock.position.y);
	}
}
