/*
 * Checks the two enemies' state machines by stepping frames: the outcast's contact damage,
 * stagger, attack hitbox, death and fade, and the witch's provoke, aggro, return, attack and
 * death. Each state is read from the behaviour's public state field, and damage is read from the
 * player's HealthBar, which starts at 10.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void OutcastHurtByContactStaggersThenAttacksWithAHitbox()
	{
		Play.Act(1);
		OutcastBehavior outcast = Play.Get<OutcastBehavior>("Outcast");
		Vector3 at = outcast.transform.position;
		// Putting the player on the outcast costs 2 health within 2 frames and staggers the
		// outcast. With the player moved 3 units left, the outcast turns to face it and attacks
		// after 61 more frames.
		Play.Put(Play.Player, at.x, at.y);
		Play.Frames(2);
		Assert.Equal(8, Play.Player.GetComponent<HealthBar>().health);
		Assert.Equal(OutcastBehavior.State.Stagger, outcast.state);
		Assert.Equal("OutcastStagger", outcast.audio.lastPlayed.name);
		Play.Put(Play.Player, at.x - 3, at.y);
		Play.Frames(61);
		Assert.Equal(OutcastBehavior.State.Attack, outcast.state);
		Assert.True(outcast.facingLeft);
		Assert.Null(GameObject.Find("OutcastHitbox(Clone)"));
		// The hitbox copy appears 19 frames into the attack, half a unit from the outcast on its
		// facing side. The outcast walks again, facing right, 72 frames later.
		Play.Frames(19);
		Transform hitbox = GameObject.Find("OutcastHitbox(Clone)").transform;
		Assert.Equal(outcast.transform.position.x - 0.5f, hitbox.position.x, 3);
		Play.Frames(72);
		Assert.Equal(OutcastBehavior.State.Walk, outcast.state);
		Assert.False(outcast.facingLeft);
	}

	[Fact]
	public void OutcastTakingDamageStaggersThenDiesAndFades()
	{
		Play.Act(1, introDone: false);
		Play.Frames(1);
		GameObject outcast = GameObject.Find("Outcast");
		outcast.SendMessage("TakeDamage", 3);
		Play.Frames(1);
		Assert.Equal(OutcastBehavior.State.Stagger, outcast.GetComponent<OutcastBehavior>().state);
		Play.Frames(62);
		Assert.Equal(OutcastBehavior.State.Death, outcast.GetComponent<OutcastBehavior>().state);
		Assert.Equal(LayerMask.NameToLayer("BGobjects"), outcast.layer);
		// Dead by frame 64, the outcast is partly faded by frame 214 and destroyed by frame 245,
		// when Object's bool conversion tests false.
		Play.Frames(150);
		Assert.InRange(outcast.renderer.material.color.a, 0.01f, 0.99f);
		Play.Frames(31);
		Assert.False(outcast);
	}

	[Fact]
	public void OutcastHitboxHurtsThePlayerNotWhileBlinkingAndExpires()
	{
		Play.Act(1, introDone: false);
		Play.Frames(1);
		GameObject hitbox = Play.Get<OutcastBehavior>("Outcast").outcastHitbox;
		Vector3 at = Play.Player.transform.position;
		// The first hitbox copy hurts for 2 and is destroyed. The second, spawned while the player
		// blinks, does no harm, survives 2 frames and expires 30 frames later.
		GameObject first = (GameObject)Object.Instantiate(hitbox, at, Quaternion.identity);
		Play.Frames(1);
		Assert.Equal(8, Play.Player.GetComponent<HealthBar>().health);
		Assert.False(first);
		GameObject second = (GameObject)Object.Instantiate(hitbox, at, Quaternion.identity);
		Play.Frames(2);
		Assert.Equal(8, Play.Player.GetComponent<HealthBar>().health);
		Assert.True(second);
		Play.Frames(30);
		Assert.False(second);
	}

	[Fact]
	public void WitchProvokedGoesAggroThenReturnsHome()
	{
		Play.Act(1);
		WitchBehaviour witch = Play.Get<WitchBehaviour>("Witch");
		Play.Put(Play.Player, 36, 1.5f);
		Play.Frames(2);
		Assert.Equal(WitchBehaviour.State.Provoke, witch.state);
		Assert.True(Play.Get<ParticleSystem>("RedGlow1").isPlaying);
		// Leaving to x 37.1 and then coming back to 33 turns provoke into aggro. Sixty frames
		// later the witch is heading home from near x 35 with its glow hidden, and after 60 more
		// it idles near its home at 40.
		Play.Put(Play.Player, 37.1f, 1.5f);
		Play.Frames(1);
		Play.Put(Play.Player, 33, 1.5f);
		Play.Frames(1);
		Assert.Equal(WitchBehaviour.State.Aggro, witch.state);
		Play.Frames(60);
		Assert.Equal(WitchBehaviour.State.Return, witch.state);
		Assert.InRange(witch.transform.position.x, 34.9f, 35.1f);
		Assert.False(Play.Get<ParticleSystem>("RedGlow1").shown);
		Play.Frames(60);
		Assert.Equal(WitchBehaviour.State.Idle, witch.state);
		Assert.InRange(witch.transform.position.x, 39.8f, 40.2f);
		Assert.Equal(10, Play.Player.GetComponent<HealthBar>().health);
	}

	[Fact]
	public void WitchTouchingThePlayerAttacksAndHurtsIt()
	{
		Play.Act(1);
		WitchBehaviour witch = Play.Get<WitchBehaviour>("Witch");
		// Contact at the witch's home makes it attack for 3, taking health from 10 down to 7.
		Play.Put(Play.Player, 40, 1.5f);
		Play.Frames(2);
		Assert.Equal(WitchBehaviour.State.Attack, witch.state);
		Assert.Equal(7, Play.Player.GetComponent<HealthBar>().health);
	}

	[Fact]
	public void WitchTakingDamageStaggersAndDies()
	{
		Play.Act(1);
		GameObject witch = GameObject.Find("Witch");
		witch.SendMessage("TakeDamage", 1);
		Play.Frames(2);
		Assert.Equal(WitchBehaviour.State.Stagger, witch.GetComponent<WitchBehaviour>().state);
		Play.Frames(60);
		Assert.Equal(WitchBehaviour.State.Death, witch.GetComponent<WitchBehaviour>().state);
		Play.Frames(181);
		Assert.False(witch);
	}
}
