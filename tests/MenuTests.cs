/*
 * Checks the main menu: its locked opening, the music fade-in, each button's screen, and the
 * delays before the buttons come back or a choice takes effect. AssertButtons checks ButtonEnable
 * on all four main buttons at once.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static readonly string[] MenuButtons = { "New", "Options", "Credits", "Quit" };

	static void AssertButtons(bool enabled)
	{
		foreach (string label in MenuButtons)
			Assert.Equal(enabled, Play.Button(label).ButtonEnable);
	}

	[Fact]
	public void MainMenuOpensLockedThenUnlocksAndFadesInMusic()
	{
		Play.Menu();
		// The buttons are locked on the first frame and unlocked by frame 120. The music volume is
		// then between 0.3 and 0.5, and it is full by frame 300.
		Play.Frames(1);
		AssertButtons(false);
		AudioSource music = Play.Get<AudioSource>("Music");
		Assert.True(music.isPlaying);
		Play.Frames(119);
		AssertButtons(true);
		Assert.True(Screen.showCursor);
		Assert.InRange(music.volume, 0.3f, 0.5f);
		Play.Frames(180);
		Assert.Equal(1f, music.volume);
		Assert.Contains(music.gameObject, AudioController.BGM);
	}

	[Fact]
	public void NewStartsAct1()
	{
		Play.Menu();
		Play.Frames(120);
		Play.Click("New");
		Play.Frames(130);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Play.Game.level);
	}

	[Fact]
	public void OptionsSlidersSetVolumesAndReturnGivesButtonsBack()
	{
		Play.Menu();
		Play.Frames(120);
		Play.Click("Options");
		AssertButtons(false);
		Assert.False(Play.Button("New").renderer.enabled);
		// Slider 0 sets sfxVol and slider 1 sets bgmVol. The label shows the effect volume as a
		// percentage, so 0.5 reads as 50, and button sounds take the sfxVol value.
		Engine.Drag(0, 0.5f);
		Engine.Drag(1, 0.25f);
		Play.Frames(2);
		Assert.Equal(0.5f, AudioController.sfxVol);
		Assert.Equal(0.25f, AudioController.bgmVol);
		Assert.Contains("Sound Effects Volume:  50", Engine.labels);
		Assert.Equal(0.5f, Play.Button("Return").audio.volume);
		Play.Click("Return");
		// The buttons come back 13 frames after leaving a screen.
		Play.Frames(13);
		AssertButtons(true);
		Assert.Null(Play.Button("Return"));
		Assert.False(GameObject.Find("HalfTone").renderer.enabled);
		Assert.False(Play.Get<MainMenu>("MainMenu").optionsOn);
	}

	[Fact]
	public void CreditsScrollUpAndCloseOnAKey()
	{
		Play.Menu();
		Play.Frames(120);
		Play.Click("Credits");
		Transform credits = GameObject.Find("Credits(Clone)").transform;
		Play.Frames(60);
		// The credits rise to about y -5 after 60 frames and settle near 0 by frame 460.
		Assert.InRange(credits.position.y, -5.1f, -4.9f);
		Play.Frames(400);
		Assert.InRange(credits.position.y, 0f, 0.02f);
		Engine.Press(KeyCode.Space);
		Play.Frames(1);
		Assert.Null(GameObject.Find("Credits(Clone)"));
		Assert.False(Play.Get<MainMenu>("MainMenu").creditsOn);
		Play.Frames(13);
		AssertButtons(true);
	}

	[Fact]
	public void QuitAsksThenNoGivesMenuBackAndYesQuits()
	{
		Play.Menu();
		Play.Frames(120);
		Play.Click("Quit");
		GUIText header = Play.Get<GUIText>("Confirmation");
		Assert.Equal("QUIT GAME?", header.text);
		Assert.Equal(1f, header.color.a);
		Play.Click("No");
		Assert.Equal(0f, header.color.a);
		Assert.Null(Play.Button("Yes"));
		Play.Frames(13);
		AssertButtons(true);
		Play.Click("Quit");
		// Yes does not quit at once: the quit comes within 130 frames, with the Fade fully opaque.
		Play.Click("Yes");
		Assert.False(Engine.quit);
		Play.Frames(130);
		Assert.True(Engine.quit);
		Assert.Equal(1f, GameObject.Find("Fade").renderer.material.color.a);
	}
}
