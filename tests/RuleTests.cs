/*
 * Tests that drive the main menu and act 1 through Play's helpers, feeding pointer and key input
 * and stepping frames, then check button states, fade components' alpha ramps, music fades and
 * AudioController's lists. Each test begins with Play.Menu or Play.Act, which resets the engine
 * and clears AudioController, so no test leans on another's leftover state.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Points at the origin, where the tests expect the Options button to sit, after 120 menu
	/// frames, and gives hover one frame to register. Each call reloads the menu, so it returns a
	/// fresh button.
	/// </summary>
	static Button HoveredOptions()
	{
		Play.Menu();
		Play.Frames(120);
		Engine.Point(0, 0);
		Play.Frames(1);
		return Play.Button("Options");
	}

	[Fact]
	public void ButtonHoverPlaysOnceThenDropsBackAfterFiveFrames()
	{
		Button button = HoveredOptions();
		// As these tests read it, mode 1 goes with the Normal sprite, mode 2 with the Hover
		// sprite, and mode 3 follows a click.
		Assert.Equal(2, button.mode);
		Assert.Equal("Options_Hover", button.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("ButtonHover", button.audio.lastPlayed.name);
		// Moving the pointer to (5, 5) leaves the button; five frames later it is back at mode 1.
		Engine.Point(5, 5);
		Play.Frames(5);
		Assert.Equal(1, button.mode);
		Assert.Equal("Options_Normal", button.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void ButtonTakesReturnOnlyWhileHovered()
	{
		Play.Menu();
		Play.Frames(120);
		// Return pressed before any hover must not click.
		Engine.Press(KeyCode.Return);
		Play.Frames(1);
		Assert.False(Play.Button("Options").clicked);
		Button button = HoveredOptions();
		Engine.Press(KeyCode.Return);
		Play.Frames(1);
		Assert.True(button.clicked);
		Assert.Equal(3, button.mode);
		// The click sound shows up as a spawned clone object.
		Assert.Equal("ButtonClick", GameObject.Find("ButtonClick(Clone)").audio.clip.name);
	}

	[Fact]
	public void ButtonIgnoresAClickWithoutHoverOrWhileLocked()
	{
		Button button = HoveredOptions();
		Engine.Point(5, 5);
		Play.Frames(5);
		// Hover has already dropped, so this click lands on no hovered button.
		Engine.Click();
		Play.Frames(1);
		Assert.False(button.clicked);
		// With the buttons locked, pointing back at the origin no longer hovers, so mode stays 1
		// and the click is ignored.
		Play.Get<MainMenu>("MainMenu").EnableButtons(false, true);
		Engine.Point(0, 0);
		Play.Frames(1);
		Engine.Click();
		Play.Frames(1);
		Assert.Equal(1, button.mode);
		Assert.False(button.clicked);
	}

	[Fact]
	public void FadeInWaitsThenRampsToOpaqueAndGoes()
	{
		Play.Menu();
		Play.Frames(1);
		GameObject halfTone = GameObject.Find("HalfTone");
		halfTone.renderer.material.color = new Color(1, 1, 1, 0);
		// Init(20, 10) holds alpha at 0 for 10 frames, then ramps over 10: 0.5 at frame 15, opaque
		// at frame 20, and then the component goes.
		halfTone.AddComponent<FadeIn>().Init(20, 10);
		Play.Frames(10);
		Assert.Equal(0f, halfTone.renderer.material.color.a);
		Play.Frames(5);
		Assert.Equal(0.5f, halfTone.renderer.material.color.a, 3);
		Play.Frames(5);
		Assert.Equal(1f, halfTone.renderer.material.color.a);
		Assert.Null(halfTone.GetComponent<FadeIn>());
	}

	[Fact]
	public void FadeOutReachesClearThenDestroysAndUnregistersOrStays()
	{
		Play.Act(1, introDone: false);
		Play.Frames(1);
		GameObject geyser = GameObject.Find("Geyser");
		// Init(10, 10, true) reaches 0.5 after 5 frames; at frame 10 it destroys the object and
		// drops it from AudioObjects.
		geyser.AddComponent<FadeOut>().Init(10, 10, true);
		Play.Frames(5);
		Assert.Equal(0.5f, geyser.renderer.material.color.a, 3);
		Play.Frames(5);
		Assert.False(geyser);
		Assert.DoesNotContain(geyser, AudioController.AudioObjects);
		GameObject rockwall = GameObject.Find("Rockwall");
		// With false, the object stays clear and registered, and only the component goes.
		rockwall.AddComponent<FadeOut>().Init(4, 4, false);
		Play.Frames(4);
		Assert.Equal(0f, rockwall.renderer.material.color.a);
		Assert.True(rockwall);
		Assert.Null(rockwall.GetComponent<FadeOut>());
		Assert.Contains(rockwall, AudioController.AudioObjects);
	}

	[Fact]
	public void FadeInOutFadesInThenHandsOnToFadeOutThatDestroys()
	{
		Play.Act(1, introDone: false);
		GameObject title = GameObject.Find("TitleImage");
		// The title stays clear for 120 frames and is opaque by frame 240, when FadeOut takes
		// over. It is at half alpha at frame 540 and gone by frame 600.
		Play.Frames(120);
		Assert.Equal(0f, title.renderer.material.color.a);
		Play.Frames(120);
		Assert.Equal(1f, title.renderer.material.color.a);
		Assert.Null(title.GetComponent<FadeInOut>());
		Assert.NotNull(title.GetComponent<FadeOut>());
		Play.Frames(300);
		Assert.Equal(0.5f, title.renderer.material.color.a, 3);
		Play.Frames(60);
		Assert.False(title);
	}

	[Fact]
	public void TextFadesInToItsAlphaAndOutToClearOrAway()
	{
		Play.Menu();
		Play.Frames(1);
		GUIText text = Play.Get<GUIText>("Confirmation");
		Commons.ShowText(text);
		text.gameObject.AddComponent<FadeInText>().Init(10, 10);
		Play.Frames(5);
		Assert.Equal(0.5f, text.color.a, 3);
		Play.Frames(5);
		Assert.Equal(1f, text.color.a);
		Assert.Null(text.GetComponent<FadeInText>());
		text.gameObject.AddComponent<FadeOutText>().Init(10, 10, false);
		Play.Frames(10);
		Assert.Equal(0f, text.color.a);
		Assert.True(text.gameObject);
		// true destroys the whole GameObject once it is clear.
		text.gameObject.AddComponent<FadeOutText>().Init(2, 2, true);
		Play.Frames(2);
		Assert.False(text.gameObject);
	}

	[Fact]
	public void MusicFadesOutAndInAndReturnsToTheRegistry()
	{
		Play.Menu();
		Play.Frames(300);
		BGMBehavior bgm = Play.Get<BGMBehavior>("Music");
		// BGMFadeOut(1f) takes the track out of the BGM list while it fades. It is at half volume
		// after 30 frames, then stops and rejoins the list at frame 60.
		bgm.BGMFadeOut(1f);
		Assert.DoesNotContain(bgm.gameObject, AudioController.BGM);
		Play.Frames(30);
		Assert.Equal(0.5f, bgm.audio.volume, 2);
		Play.Frames(30);
		Assert.False(bgm.audio.isPlaying);
		Assert.Contains(bgm.gameObject, AudioController.BGM);
		// Fading out a stopped track does not start a fade.
		bgm.BGMFadeOut(1f);
		Assert.False(bgm.musicFadeOut);
		AudioController.bgmVol = 0.5f;
		// The fade in ramps to bgmVol (0.5 here) and still counts as fading at frame 59. It
		// finishes and rejoins the list at frame 60.
		bgm.BGMFadeIn(1f);
		Assert.True(bgm.audio.isPlaying);
		Assert.DoesNotContain(bgm.gameObject, AudioController.BGM);
		Play.Frames(59);
		Assert.True(bgm.musicFadeIn);
		Play.Frames(1);
		Assert.Equal(0.5f, bgm.audio.volume);
		Assert.Contains(bgm.gameObject, AudioController.BGM);
	}

	[Fact]
	public void ClearObjectsStopsUpdatesSilencesAndEmptiesTheLists()
	{
		Play.Act(1);
		// Placing the player here and pausing makes the geyser audible and brings up the pause
		// menu's Resume button.
		Play.Put(Play.Player, 9, 1.5f);
		Play.Pause();
		AudioSource geyser = Play.Get<AudioSource>("Geyser");
		Assert.True(geyser.volume > 0);
		Assert.NotEmpty(AudioController.BGM);
		// Zeroes every registered source, the pause button included, stops updating and empties
		// all three lists.
		AudioController.ClearObjects();
		Assert.False(AudioController.Updating);
		Assert.Equal(0f, geyser.volume);
		Assert.Equal(0f, Play.Button("Resume").audio.volume);
		Assert.Empty(AudioController.AudioObjects);
		Assert.Empty(AudioController.Non3DAudio);
		Assert.Empty(AudioController.BGM);
	}

	[Fact]
	public void BlinkingTogglesThenEndsVisibleAndGoes()
	{
		Play.Act(1, introDone: false);
		Play.Frames(1);
		Renderer rockwall = GameObject.Find("Rockwall").renderer;
		// Initialize(2, .05f) hides the renderer at once and toggles it every 3 frames. It ends
		// visible after the second blink and removes itself.
		rockwall.gameObject.AddComponent<Blinking>().Initialize(2, .05f);
		Assert.False(rockwall.enabled);
		Play.Frames(3);
		Assert.True(rockwall.enabled);
		Play.Frames(3);
		Assert.False(rockwall.enabled);
		Play.Frames(3);
		Assert.True(rockwall.enabled);
		Assert.Null(rockwall.GetComponent<Blinking>());
	}
}
