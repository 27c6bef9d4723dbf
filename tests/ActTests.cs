/*
 * Drives whole acts through the Play helper and checks the game's state through objects found by
 * name: the intro, walking and the camera, the pause menu with its options and confirmations,
 * winning and losing, and positional sound. Each test sets up an act with Play.Act, moves time on
 * with Play.Frames or Play.Walk, and feeds input through Engine or Play.Click before it asserts.
 * Frame counts within a test add up, so a later check happens at the sum of all the earlier
 * counts.
 */
using UnityEngine;
using Xunit;

public class ActTests
{
	[Fact]
	public void IntroPutsTitleLightOutHoldsPlayerThenReleasesItAndPlacesPrompt()
	{
		// Frame counts here total 600 before the title light is checked dark and the player held.
		// They total 780 before the player is released and the trigger box moves from x -20 to
		// (2.5, 1.5).
		Play.Act(1, introDone: false);
		Play.Frames(1);
		Light title = Play.Get<Light>("TitleLight");
		Assert.True(title.intensity > 0);
		Play.Frames(599);
		Assert.Equal(0f, title.intensity);
		Assert.False(title.GetComponent<FlickeringLight>().Flickering);
		Assert.True(Play.Player.GetComponent<PlayerBehaviour>().paused);
		Assert.Equal(-20f, GameObject.Find("TriggerBox").transform.position.x);
		Play.Frames(180);
		Assert.False(Play.Player.GetComponent<PlayerBehaviour>().paused);
		Vector3 trigger = GameObject.Find("TriggerBox").transform.position;
		Assert.Equal((2.5f, 1.5f), (trigger.x, trigger.y));
	}

	[Fact]
	public void PlayerWalksWithArrowKeysAndCameraFollows()
	{
		// The player starts at x 2.5, so 60 walking frames that reach 5.5 mean 0.05 a frame;
		// holding A for 30 frames then gives 5.5 - 30 × 0.05 = 4.
		Play.Act(1);
		Play.Walk(60);
		Transform player = Play.Player.transform;
		Assert.Equal(5.5f, player.position.x, 3);
		// The camera lags behind the player: after the walk it sits strictly between the start and
		// the player, and it keeps moving right while the player stands still.
		float camera = Camera.main.transform.position.x;
		Assert.InRange(camera, 2.6f, 5.4f);
		Play.Frames(30);
		Assert.Equal(5.5f, player.position.x, 3);
		Assert.True(Camera.main.transform.position.x > camera);
		Engine.Hold(KeyCode.A);
		Play.Frames(30);
		Assert.Equal(4f, player.position.x, 3);
	}

	[Fact]
	public void EscapePausesAndEscapeOrResumeResumes()
	{
		Play.Act(1);
		// While paused, the time scale is 0 and the player is on layer 2, which LayerMask names
		// "Ignore Raycast"; walking for 30 frames leaves the player at its start x of 2.5. A
		// second Escape resumes just as the Resume button does.
		Play.Pause();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("HalfTone").renderer.enabled);
		Assert.Equal(2, Play.Player.layer);
		Play.Walk(30);
		Assert.Equal(2.5f, Play.Player.transform.position.x);
		Play.Pause();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Play.Game.GetComponent<PauseMenu>());
		Assert.Equal(0, Play.Player.layer);
		Play.Pause();
		Play.Click("Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Game.pauseMenu);
		Assert.False(GameObject.Find("HalfTone").renderer.enabled);
	}

	[Fact]
	public void PauseOptionsAndReturn()
	{
		Play.Act(1);
		Play.Pause();
		Play.Click("Options");
		Assert.NotNull(Play.Game.GetComponent<OptionsMenu>());
		Assert.False(Play.Button("Resume").renderer.enabled);
		Play.Click("Return");
		Play.Frames(5);
		Assert.True(Play.Button("Resume").ButtonEnable);
		Assert.True(Play.Button("Resume").renderer.enabled);
		Assert.False(Play.Game.GetComponent<PauseMenu>().optionsOn);
	}

	[Fact]
	public void PauseRestartAsksThenNoGivesButtonsBackAndYesReloads()
	{
		Play.Act(1);
		GameController before = Play.Game;
		Play.Pause();
		// No must give the buttons back within 5 frames. Yes must reload level 1 within 150
		// frames, with a new GameController and the time scale back at 1.
		Play.Click("Restart");
		Assert.Equal("RESTART THIS ACT?", Play.Get<GUIText>("Confirmation").text);
		Play.Click("No");
		Play.Frames(5);
		Assert.True(Play.Button("Restart").ButtonEnable);
		Assert.False(before.GetComponent<PauseMenu>().confirmationOn);
		Play.Click("Restart");
		Play.Click("Yes");
		Play.Frames(150);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(before, Play.Game);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuAsksThenYesLoadsMainMenu()
	{
		Play.Act(2);
		Play.Pause();
		Play.Click("Menu");
		Assert.Equal("RETURN TO MAIN MENU?", Play.Get<GUIText>("Confirmation").text);
		Play.Click("Yes");
		Play.Frames(150);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Act1WonShowsCompleteAndEndMenuWhoseNextLoadsAct2()
	{
		Play.Act(1);
		GameObject player = Play.Player;
		// After the win, the cutscene copy moves 2 units in 60 frames, and the title reads
		// complete at full alpha 300 frames in.
		Play.Game.Win();
		Play.Frames(1);
		Assert.Equal(0f, player.GetComponent<Light>().intensity);
		Assert.False(player.renderer.enabled);
		Transform cutscene = GameObject.Find("CutscenePlayer(Clone)").transform;
		float start = cutscene.position.x;
		Play.Frames(60);
		Assert.Equal(start + 2, cutscene.position.x, 3);
		Play.Frames(240);
		GUIText title = Play.Get<GUIText>("Title");
		Assert.Equal("ACT 1 COMPLETE", title.text);
		Assert.Equal(1f, title.color.a);
		Assert.NotNull(Play.Button("Menu"));
		Play.Click("Next");
		Play.Frames(150);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LostWhenHealthRunsOutThenRestartReloadsTheAct()
	{
		Play.Act(2);
		GameController before = Play.Game;
		HealthBar health = Play.Player.GetComponent<HealthBar>();
		// Health starts at 10, as the witch tests show, so the first -5 leaves 5 and the player
		// alive, and the second reaches 0 and kills it.
		health.ChangeHealth(-5);
		Assert.False(Play.Player.GetComponent<PlayerBehaviour>().dead);
		health.ChangeHealth(-5);
		Assert.True(Play.Player.GetComponent<PlayerBehaviour>().dead);
		Play.Frames(300);
		Assert.Equal("GAME OVER", before.titleText.text);
		Assert.Equal(1f, before.titleText.color.a);
		Play.Click("Restart");
		Play.Frames(150);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(before, Play.Game);
	}

	[Fact]
	public void Act2WonRollsCreditsThenAKeyBringsEndMenu()
	{
		Play.Act(2);
		Play.Game.Win();
		// The credits appear only after 541 frames in all. Space followed by 31 frames removes
		// them and shows the end title with the Restart button.
		Play.Frames(300);
		Assert.True(Play.Get<FlickeringLight>("TitleLight").Flickering);
		Assert.True(Play.Get<Light>("TitleLight").intensity > 0);
		Assert.NotNull(GameObject.Find("GameTitle").GetComponent<FadeInOut>());
		Play.Frames(241);
		Assert.NotNull(GameObject.Find("Credits(Clone)"));
		Assert.True(Play.Get<AudioSource>("CreditsMusic").isPlaying);
		Engine.Press(KeyCode.Space);
		Play.Frames(31);
		Assert.Null(GameObject.Find("Credits(Clone)"));
		Assert.Equal("TO BE CONTINUED", Play.Game.titleText.text);
		Assert.NotNull(Play.Button("Restart"));
		Assert.True(Play.Get<BGMBehavior>("CreditsMusic").musicFadeOut);
	}

	[Fact]
	public void SoundFollowsDistanceAndSideAndTheVolumesApply()
	{
		Play.Act(1);
		Play.Walk(60);
		Play.Frames(1);
		AudioSource geyser = Play.Get<AudioSource>("Geyser");
		// The expected volume falls linearly to zero at a distance of 7. The geyser is 4.5 across
		// and 1 up, so the volume is 1 - √21.25 / 7 ≈ 0.341. An sfxVol of 0.5 halves it, while a
		// bgmVol of 0.3 becomes the music volume unchanged.
		float near = 1 - Mathf.Sqrt(4.5f * 4.5f + 1) / 7;
		Assert.Equal(near, geyser.volume, 3);
		Assert.Equal(0.9f, geyser.pan, 3);
		// The rockwall is out of earshot and to the right, so its volume is 0 and its pan is the
		// full 1.
		Assert.Equal(0f, Play.Get<AudioSource>("Rockwall").volume);
		Assert.Equal(1f, Play.Get<AudioSource>("Rockwall").pan);
		AudioController.sfxVol = 0.5f;
		AudioController.bgmVol = 0.3f;
		Play.Frames(1);
		Assert.Equal(near / 2, geyser.volume, 3);
		Assert.Equal(0.3f, Play.Get<AudioSource>("Music").volume);
		// The expected pans equal the horizontal offset divided by 5: 4.5 / 5 = 0.9 before this
		// walk. After 120 more frames, 6 units at 0.05 a frame, the geyser is 1.5 behind the
		// player, so the pan is -1.5 / 5 = -0.3.
		Play.Walk(120);
		Play.Frames(1);
		Assert.Equal(-0.3f, geyser.pan, 3);
	}
}
