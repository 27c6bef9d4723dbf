/*
 * Builds every scene in code. Register names layer 8 and adds the three builders. Each builder
 * creates a camera, music, texts and scripted objects through the small helpers at the end, then
 * fills the scripts' public fields by hand. Objects passed to Engine.MakePrefab leave the scene
 * and serve only as templates for instantiation, and their scripts get no Awake. Scripts in the
 * scene wake only after the builder returns, so the field assignments below are in place before
 * any Awake or Start runs.
 */
using UnityEngine;

/// <summary>
/// The game's scenes, built in code with only the objects and fields that the scripts look up or
/// are handed; every sprite and sound is a blank placeholder. Build order: 0 "MainMenu",
/// 1 "Level 1", 2 "Level 2".
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The layer gets its name before any scene is built, so it can be looked up as
		// "BGobjects".
		Engine.NameLayer(8, "BGobjects");
		// The order of these calls fixes the build indices that Application.LoadLevel(int) and
		// loadedLevel use.
		Engine.AddScene("MainMenu", MainMenuScene);
		// Each lambda captures its own level number, so one builder serves both levels.
		Engine.AddScene("Level 1", () => LevelScene(1));
		Engine.AddScene("Level 2", () => LevelScene(2));
	}

	static void MainMenuScene()
	{
		Camera(0, 0);
		Make("Fade", 0, 0, "Fade");
		GameObject halfTone = Make("HalfTone", 0, 0, "HalfTone");
		Text("Confirmation");
		GameObject music = Music("Music", "MenuMusic");
		// The menu object has no sprite; the button and credits are prefabs that the menu
		// instantiates.
		MainMenu menu = Make("MainMenu", 0, 0, null).AddComponent<MainMenu>();
		menu.button = ButtonPrefab();
		menu.credits = CreditsPrefab();
		// audioSrc receives the music object itself, not its AudioSource.
		menu.audioSrc = music;
		menu.halfTone = halfTone;
		menu.initialButtonPos = new Vector3(0, 1, 0);
		menu.buttonVertSpacing = -1;
		// The credits are placed at y -6 at first and end at the origin.
		menu.creditsStartPos = new Vector3(0, -6, 0);
		menu.creditsEndPos = Vector3.zero;
	}

	/// <summary>
	/// The menus and screens follow the view: "_GameController", the fade, the halftone and the
	/// titles are children of the camera.
	/// </summary>
	static void LevelScene(int level)
	{
		// The camera starts where the player does, at (2.5, 1.5), with z -10 set by Camera.
		GameObject camera = Camera(2.5f, 1.5f);
		camera.AddComponent<CameraBehavior>();
		// The name "_GameController" must stay as it is, because HealthBar finds the controller by
		// this name when the player's health runs out.
		GameObject control = Make("_GameController", 2.5f, 1.5f, null, camera.transform);
		GameController game = control.AddComponent<GameController>();
		control.AddComponent<AudioController>();
		Make("Fade", 2.5f, 1.5f, "Fade", camera.transform);
		Text("Title");
		Text("Prompt");
		Text("Confirmation");
		game.level = level;
		game.halftone = Make("HalfTone", 2.5f, 1.5f, "HalfTone", camera.transform);
		// Hidden sets the alpha to 0, so the title image starts invisible; it needs the renderer
		// that the sprite given here creates.
		game.titleImage = Hidden(Make("TitleImage", 2.5f, 2.5f, "TitleImage", camera.transform));
		// The title light has no parent, so it stays in place while the camera moves.
		game.titleLight = Make("TitleLight", 2.5f, 3, null);
		game.titleLight.AddComponent<Light>();
		// FlickeringLight reads this Light's intensity at Start, the default 1, so the intensity
		// then varies between about 0.8 and 1.2.
		game.titleLight.AddComponent<FlickeringLight>();
		// The clip name is built from the level, giving "Act1Music" or "Act2Music".
		game.bgmObject = Music("Music", "Act" + level + "Music");
		// Only level 1 gets the trigger box, at x -20; only level 2 gets the game title, the
		// credits music and the credits.
		if (level == 1)
		{
			game.trigger = Make("TriggerBox", -20, 1.5f, null);
			Box(game.trigger, 1, 2, true);
			game.trigger.AddComponent<TriggerBox>().DisplayText = "WALK WITH THE ARROW KEYS";
		}
		else
		{
			Hidden(Make("GameTitle", 2.5f, 2.5f, "GameTitle", camera.transform));
			game.bgmCredits = Music("CreditsMusic", "CreditsMusic");
			game.credits = CreditsPrefab();
			game.creditsStartPos = new Vector3(0, -6, 0);
			game.creditsEndPos = Vector3.zero;
		}
		game.stage = Stage();
		// The starting position matches the camera's x and y.
		game.startingPos = new Vector3(2.5f, 1.5f, 0);
		game.playerObj = PlayerPrefab();
		// The cutscene player uses the "Player" sprite but has no collider, rigidbody or health;
		// it needs the Animator because CutscenePlayerBehavior.Init plays a state on it.
		game.cutscenePlayerObj = Engine.MakePrefab(Make("CutscenePlayer", 0, 0, "Player"));
		game.cutscenePlayerObj.AddComponent<Animator>();
		game.cutscenePlayerObj.AddComponent<CutscenePlayerBehavior>();
		game.button = ButtonPrefab();
	}

	/// <summary>
	/// Along the player's walk to the right, on its level (y 1.5): a checkpoint, a geyser, a rock
	/// wall, a vine wall, the Outcast between two walls, the Witch and a falling rock.
	/// </summary>
	static GameObject Stage()
	{
		GameObject stage = Make("Stage", 0, 0, null);
		Transform parent = stage.transform;
		// Box returns the collider, so .gameObject is needed to reach the checkpoint object.
		Box(Make("Checkpoint", 6, 1.5f, null, parent), 1, 4, true).gameObject.AddComponent<Checkpoint>();

		GameObject geyser = Make("Geyser", 10, 0.5f, "Geyser", parent);
		geyser.AddComponent<AudioSource>();
		GeyserBehavior vent = geyser.AddComponent<GeyserBehavior>();
		vent.smokeStartDelay = 1;
		vent.smokeAlert = Asset<AudioClip>("SmokeAlert");
		vent.smokeRelease = Asset<AudioClip>("SmokeRelease");
		vent.smokePS = Engine.MakePrefab(Particles("SmokePS", 0, 0, null));
		vent.smokePS.particleSystem.Play();
		// The smoke template is made without a parent and becomes a prefab only after its tag,
		// rigidbody, trigger box and script are in place.
		vent.smoke = Make("Smoke", 0, 0, "Smoke");
		vent.smoke.tag = "Smoke";
		// A gravity scale of 0 keeps the smoke from falling.
		vent.smoke.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(vent.smoke, 1, 1, true);
		vent.smoke.AddComponent<SmokeBehavior>();
		Engine.MakePrefab(vent.smoke);
		// The remover is a trigger 2 wide and 1 high at y 4, above the geyser at y 0.5.
		Box(Make("SmokeRemover", 10, 4, null, parent), 2, 1, true).gameObject.AddComponent<SmokeRemover>();

		GameObject rockwall = Make("Rockwall", 14, 1.5f, "Rockwall", parent);
		rockwall.AddComponent<AudioSource>().clip = Asset<AudioClip>("RockExplosion");
		Box(rockwall, 1, 3, false);
		// The rock spawner sits above the rock wall, at y 5.
		rockwall.AddComponent<RockwallBehavior>().spawner = Make("RockSpawner", 14, 5, null, parent);

		GameObject vinewall = Make("Vinewall", 18, 1.5f, "Vinewall", parent);
		vinewall.AddComponent<AudioSource>();
		Box(vinewall, 1, 3, false);
		// The fire is a child of the vine wall, so removing the wall also removes the fire.
		Particles("FirePS", 18, 1.5f, vinewall.transform);
		vinewall.AddComponent<VinewallBehavior>().burning = Asset<AudioClip>("Burning");

		// The walls at x 22 and x 32 enclose the Outcast at x 27; each patrol trigger sits 1.5
		// inside its wall.
		Box(Make("Wall", 22, 1.5f, "Wall", parent), 1, 3, false);
		Box(Make("Wall", 32, 1.5f, "Wall", parent), 1, 3, false);
		Box(Make("Patrol", 23.5f, 1.5f, null, parent), 0.5f, 3, true).tag = "MutantPatrol";
		Box(Make("Patrol", 30.5f, 1.5f, null, parent), 0.5f, 3, true).tag = "MutantPatrol";
		GameObject outcast = Enemy("Outcast", 27, parent);
		outcast.AddComponent<Rigidbody2D>();
		OutcastBehavior mutant = outcast.AddComponent<OutcastBehavior>();
		mutant.mutantSpeed = 1;
		mutant.minIdleTimer = 1;
		mutant.maxIdleTimer = 2;
		mutant.minWalkTimer = 2;
		mutant.maxWalkTimer = 3;
		// The mask holds only the bit of the layer named "Default".
		mutant.layerMask = new LayerMask { value = 1 << LayerMask.NameToLayer("Default") };
		mutant.outcastHitbox = Make("OutcastHitbox", 0, 0, null);
		Box(mutant.outcastHitbox, 1, 1, true);
		mutant.outcastHitbox.AddComponent<HitboxBehaviour>();
		Engine.MakePrefab(mutant.outcastHitbox);
		// The chained assignment gives all three groans the same clip.
		mutant.groan1 = mutant.groan2 = mutant.groan3 = Asset<AudioClip>("OutcastGroan");
		mutant.attack = Asset<AudioClip>("OutcastAttack");
		mutant.stagger = Asset<AudioClip>("OutcastStagger");
		mutant.dead = Asset<AudioClip>("OutcastDead");

		GameObject witch = Enemy("Witch", 40, parent);
		// The two glows sit 0.2 to either side of the Witch, at y 2.
		Particles("RedGlow1", 39.8f, 2, witch.transform);
		Particles("RedGlow2", 40.2f, 2, witch.transform);
		WitchBehaviour hag = witch.AddComponent<WitchBehaviour>();
		hag.groan1 = hag.groan2 = hag.groan3 = Asset<AudioClip>("WitchGroan");
		hag.aggro = Asset<AudioClip>("WitchAggro");
		hag.attack = Asset<AudioClip>("WitchAttack");
		hag.stagger = Asset<AudioClip>("WitchStagger");
		hag.dead = Asset<AudioClip>("WitchDead");

		Make("FallingRock", 46, 6, "FallingRock", parent).AddComponent<VerticalGravity>().enable = true;
		return stage;
	}

	/// <summary>
	/// Each enemy stands at the player's height, y 1.5, and uses a sprite named after itself.
	/// </summary>
	static GameObject Enemy(string name, float x, Transform parent)
	{
		GameObject enemy = Make(name, x, 1.5f, name, parent);
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<Animator>();
		Box(enemy, 1, 2, false);
		return enemy;
	}

	static GameObject PlayerPrefab()
	{
		GameObject player = Make("Player", 0, 0, "Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>();
		Box(player, 1, 2, false);
		player.AddComponent<PlayerBehaviour>();
		// The player starts with 10 health; HealthBar calls Lose once health reaches 0 or less.
		player.AddComponent<HealthBar>().health = 10;
		player.AddComponent<Light>();
		player.AddComponent<PlayerLightController>().onTorch = true;
		return Engine.MakePrefab(player);
	}

	static GameObject ButtonPrefab()
	{
		GameObject button = Make("Button", 0, 0, null);
		button.AddComponent<SpriteRenderer>();
		button.AddComponent<AudioSource>();
		// The box lets the engine send OnMouseOver to the button's copies; the template itself has
		// left the scene, so it gets no such messages.
		Box(button, 2, 0.8f, false);
		Button script = button.AddComponent<Button>();
		script.hoverAudio = Asset<AudioClip>("ButtonHover");
		// Both click prefabs are named "ButtonClick" and differ only in their clip.
		script.clickAudioObj = ClickPrefab("TransitionClick");
		script.clickAudioObj2 = ClickPrefab("ButtonClick");
		return Engine.MakePrefab(button);
	}

	static GameObject ClickPrefab(string clip)
	{
		GameObject click = Make("ButtonClick", 0, 0, null);
		click.AddComponent<AudioSource>().clip = Asset<AudioClip>(clip);
		click.AddComponent<ButtonClick>();
		return Engine.MakePrefab(click);
	}

	static GameObject CreditsPrefab()
	{
		GameObject credits = Make("Credits", 0, 0, "Credits");
		credits.AddComponent<Credits>().speed = 1;
		return Engine.MakePrefab(credits);
	}

	static GameObject Camera(float x, float y)
	{
		GameObject camera = Make("Main Camera", x, y, null);
		// Make places the object at z 0, so the camera's z is set again here, to -10.
		camera.transform.position = new Vector3(x, y, -10);
		// The "MainCamera" tag is what Camera.main looks up.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Music(string name, string clip)
	{
		GameObject music = Make(name, 0, 0, null);
		music.AddComponent<AudioSource>().clip = Asset<AudioClip>(clip);
		music.AddComponent<BGMBehavior>();
		return music;
	}

	static GUIText Text(string name)
	{
		// Texts are made directly, without a position, parent or sprite.
		GUIText text = new GameObject(name).AddComponent<GUIText>();
		Commons.HideText(text);
		return text;
	}

	static GameObject Particles(string name, float x, float y, Transform parent)
	{
		GameObject particles = Make(name, x, y, null, parent);
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		return particles;
	}

	static GameObject Hidden(GameObject obj)
	{
		// White at alpha 0 leaves the colour as it was but makes the object invisible.
		obj.renderer.material.color = new Color(1, 1, 1, 0);
		return obj;
	}

	static BoxCollider2D Box(GameObject obj, float width, float height, bool trigger)
	{
		BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Make(string name, float x, float y, string sprite, Transform parent = null)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, 0);
		obj.transform.parent = parent;
		// With a null sprite name the object gets no SpriteRenderer at all.
		if (sprite != null)
			obj.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>(sprite);
		return obj;
	}

	static T Asset<T>(string path) where T : Object
	{
		return (T)Resources.Load(path, typeof(T));
	}
}
