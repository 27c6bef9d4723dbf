/*
 * Runs one level as a state machine: state picks a branch in Update, and timer counts down Update
 * calls, not seconds. Start spawns the player at restartPos or startingPos, starts the title and
 * fade effects, and waits 780 frames in state 0. Win, Lose, Restart, NextAct and MainMenu set only
 * timer, state and fades. Update does the rest once timer reaches zero: it shows an end menu,
 * rolls credits or loads a scene. Pause and Unpause switch Time.timeScale and the halftone overlay
 * together, and state 99 matches no branch, so Update does nothing there.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public int level;
	public GameObject stage;

	GameObject player;
	public GameObject bgmCredits;
	public GameObject bgmObject;
	PlayerBehaviour playerScript;
	public Vector3 startingPos;
	public Vector3 spawnPos;
	// Survives the reload that Restart makes, so the act starts again at the last checkpoint.
	static Vector3? restartPos;
	public Vector3 creditsStartPos;
	public Vector3 creditsEndPos;
	public GameObject playerObj;
	public GameObject cutscenePlayerObj;
	public GameObject credits;
	public GameObject cutscenePlayer;
	public GameObject button;
	GameObject fade;
	public GameObject halftone;

	public GUIText titleText;
	public GameObject titleImage;
	public GameObject titleLight;
	public GameObject gameTitle;

	public GameObject trigger;

	public GUIText prompt;
	public bool pauseMenu;
	int timer;
	/// <summary>
	/// Values used here: 0 intro, 1 play, 2 win menu, 3 lose menu, 4 reload, 5 next scene, 6 main
	/// menu, 9 and 10 the level 2 credits lead-in, 99 idle.
	/// </summary>
	int state;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		AudioController.UpdateVolumes();
		Screen.showCursor = false;
		// restartPos is cleared right after it is read, so only the reload that Restart triggers
		// reuses the checkpoint; any other load of this scene starts at startingPos.
		spawnPos = restartPos ?? startingPos;
		restartPos = null;
		Spawn();

		titleImage.AddComponent<FadeInOut>();
		titleImage.GetComponent<FadeInOut>().Init(240f, 120f, 360f, 120f, true);

		halftone.renderer.enabled = false;

		fade = GameObject.Find("Fade");
		fade.AddComponent<FadeOut>();
		fade.GetComponent<FadeOut>().Init(780f, 120f, false);

		bgmObject.GetComponent<BGMBehavior>().BGMFadeIn(5f);

		titleText = GameObject.Find("Title").GetComponent<GUIText>();

		if (level == 2)
		{
			gameTitle = GameObject.Find("GameTitle");
		}
		prompt = GameObject.Find("Prompt").GetComponent<GUIText>();

		pauseMenu = false;
		timer = 780;
		state = 0;
	}
	
	// Update is called once per frame
	void Update() {
		if (state == 0)
		{
			if (timer > 0)
			{
				timer--;
			}
			// Counting down from 780, the title light goes dark once 180 frames remain, which is
			// 600 frames in; the intensity check makes that happen once.
			if (timer <= 180 && titleLight.GetComponent<Light>().intensity > 0)
			{
				titleLight.GetComponent<FlickeringLight>().Flickering = false;
				titleLight.GetComponent<Light>().intensity = 0;
			}
			if (timer <= 0)
			{
				playerScript.paused = false;

				if (level == 1)
				{
					Vector3 triggerPos = trigger.transform.position;
					// Only in level 1, play begins by moving the trigger to x 2.5, y 1.5; its z is
					// kept.
					triggerPos.x = 2.5f;
					triggerPos.y = 1.5f;
					trigger.transform.position = triggerPos;
				}

				state = 1;
			}
		}

		else if (state == 1)
		{
			// Both flags must be clear, so pressing Escape again while the menu is open does not
			// add a second PauseMenu.
			if (Input.GetKeyDown(KeyCode.Escape) && ! pauseMenu && ! playerScript.paused)
			{
				pauseMenu = true;
				Pause();
				gameObject.AddComponent<PauseMenu>();
			}
		}

		else if (state == 2)
		{
			if (timer > 0)
			{
				timer--;
			}
			if (timer <= 0)
			{
				Commons.ShowText(titleText);
				gameObject.AddComponent<GameEndMenu>();
				if (level == 1)
				{
					GetComponent<GameEndMenu>().Initialize("Win");
				}
				else if (level == 2)
				{
					GetComponent<GameEndMenu>().Initialize("EndGame");
				}
				state = 99;
			}
		}

		else if (state == 3)
		{
			if (timer > 0)
			{
				timer--;
			}
			if (timer <= 0)
			{
				Commons.ShowText(titleText);
				gameObject.AddComponent<GameEndMenu>();
				GetComponent<GameEndMenu>().Initialize("Lose");
				state = 99;
			}
		}

		else if (state == 4)
		{
			if (timer > 0)
			{
				timer--;
			}
			if (timer <= 0)
			{
				AudioController.ClearObjects();
				// timeScale is put back to 1 before loading because Pause may have left it at 0.
				Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevel);
			}
		}

		else if (state == 5)
		{
			if (timer > 0)
			{
				timer--;
			}
			if (timer <= 0)
			{
				AudioController.ClearObjects();
				Time.timeScale = 1f;
				if (level == 1)
				{
					Application.LoadLevel("Level 2");
				}
				else if (level == 2)
				{
					Application.LoadLevel("MainMenu");
				}
			}
		}

		else if (state == 6)
		{
			if (timer > 0)
			{
				timer--;
			}
			if (timer <= 0)
			{
				AudioController.ClearObjects();
				Time.timeScale = 1f;
				Application.LoadLevel("MainMenu");
			}
		}

		else if (state == 9)
		{
			// This path is reached only from Win on level 2. After those 300 frames the light
			// flickers again and the game title fades in, then state 10 waits 240 more frames.
			if (timer > 0)
				{
				timer--;
				}
			if (timer <= 0)
				{
				titleLight.GetComponent<FlickeringLight>().Flickering = true;
				gameTitle.AddComponent<FadeInOut>();
				gameTitle.GetComponent<FadeInOut>().Init(60f, 60f, 240f, 60f, true);
				timer = 240;
				state = 10;
			}
		}

		else if (state == 10)
		{
			if (timer > 0)
				{
				timer--;
				}
			if (timer <= 0)
				{
				// Both credit positions take the camera's x, add the configured y offset to the
				// camera's y and use z 0; the second one is passed to Credits.Init.
				Vector3 creditsPos = Camera.main.transform.position;
				creditsPos.y += creditsStartPos.y;
				creditsPos.z = 0;
				GameObject creditsRoll = Instantiate(credits, creditsPos, Quaternion.identity) as GameObject;

				creditsPos = Camera.main.transform.position;
				creditsPos.y += creditsEndPos.y;
				creditsPos.z = 0;
				creditsRoll.GetComponent<Credits>().Init(false, true, creditsPos);
				creditsRoll.GetComponent<Credits>().controller = this;
				state = 99;
				}
		}
	}

	public void Win()
	{

		fade.AddComponent<FadeIn>();
		fade.GetComponent<FadeIn>().Init(240f, 120f);

		playerScript.paused = true;
		playerScript.xMove = 0;
		// Any held torch is dropped and the real player hidden, and a cutscene copy is created at
		// the same position with "Walk".
		if (player.GetComponent<PlayerLightController>().onTorch)
	{
			player.GetComponent<PlayerLightController>().DropTorch(true);
	}
		player.renderer.enabled = false;
		cutscenePlayer =
			Instantiate(cutscenePlayerObj, player.transform.position, Quaternion.identity) as GameObject;
		cutscenePlayer.GetComponent<CutscenePlayerBehavior>().Init(false, "Walk");

		if (level == 1)
			{
			titleText.text = "ACT " + level + " COMPLETE";
			timer = 300;
			state = 2;
			}

		else if (level == 2)
			{
			bgmObject.GetComponent<BGMBehavior>().BGMFadeOut(5f);
			// Level 2 swaps the music for the credits track and waits 300 frames before state 9.
			AudioController.ClearObjects();
			bgmCredits.GetComponent<BGMBehavior>().BGMFadeIn(5f);
			titleText.text = "TO BE CONTINUED";
			timer = 300;

			state = 9;
			
			}

	}

	public void Lose()
	{
		fade.AddComponent<FadeIn>();
		fade.GetComponent<FadeIn>().Init(240f, 120f);

		playerScript.paused = true;
		playerScript.xMove = 0;
		titleText.text = "GAME OVER";
		timer = 300;
		state = 3;
	}

	public void Restart (bool toFade)
	{
		if (toFade)
		{
			fade.AddComponent<FadeIn>();
			fade.GetComponent<FadeIn>().Init(120f, 120f);
		}
		bgmObject.GetComponent<BGMBehavior>().BGMFadeOut(2f);
		// Saving spawnPos in the static field lets Start put the player there after the reload
		// done in state 4, 150 frames later.
		restartPos = spawnPos;
		timer = 150;
		
		state = 4;
	}

	public void NextAct(bool toFade)
	{
		if (toFade)
		{
			fade.AddComponent<FadeIn>();
			fade.GetComponent<FadeIn>().Init(120f, 120f);
		}
		bgmObject.GetComponent<BGMBehavior>().BGMFadeOut(2f);
		timer = 150;
		state = 5;
	}

	public void MainMenu(bool toFade)
	{
		if (toFade)
		{
			fade.AddComponent<FadeIn>();
			fade.GetComponent<FadeIn>().Init(120f, 120f);
		}
		bgmObject.GetComponent<BGMBehavior>().BGMFadeOut(2f);
		timer = 150;
		
		state = 6;
	}

	/// <summary>
	/// At timeScale 0 Update still runs, so the frame timers above would keep counting; state 1,
	/// the only state that opens this, runs no timer.
	/// </summary>
	public void Pause()
	{
		playerScript.paused = true;
		Commons.HideText(prompt);
		Time.timeScale = 0f;
		halftone.renderer.enabled = true;
	}

	public void Unpause()
	{
		playerScript.paused = false;
		Time.timeScale = 1f;
		halftone.renderer.enabled = false;
	}

	public void AdjustState(int stateIn, int timerIn)
	{
		timer = timerIn;
		state = stateIn;
	}

	void Spawn()
	{
		// Updating stays off while the old player is destroyed and the new one is registered, and
		// goes back on only after the camera has it too.
		if (player)
		
		{
			AudioController.Updating = false;
			Destroy(player);
		}
		player = Instantiate(playerObj, spawnPos, Quaternion.identity) as GameObject;
		playerScript = player.GetComponent<PlayerBehaviour>();
		player.name = "Player";

		AudioController.InitPlayer(player);

		Camera.main.GetComponent<CameraBehavior>().InitCamera (player);
		AudioController.Updating = true;
	}

	public void ChangePlayerLayer(string layerName)
	{
		player.layer = LayerMask.NameToLayer(layerName);
	}
}
