using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes as the game does and plays them with the stand-in's input and frames.
/// </summary>
static class Play
{
	public static void Menu()
	{
		Start("MainMenu");
	}

	/// <summary>
	/// An act after its 780-frame intro, when the player is released.
	/// </summary>
	public static void Act(int level, bool introDone = true)
	{
		Start("Level " + level);
		if (introDone)
			Frames(780);
	}

	static void Start(string scene)
	{
		Engine.Reset();
		AudioController.ClearObjects();
		AudioController.sfxVol = AudioController.bgmVol = 1f;
		Scenes.Register();
		Engine.Load(scene);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static GameController Game { get { return Get<GameController>("_GameController"); } }
	public static GameObject Player { get { return GameObject.Find("Player"); } }

	public static Button Button(string label)
	{
		return Engine.Objects.Select(obj => obj.GetComponent<Button>()).FirstOrDefault(button => button && button.ButtonName == label);
	}

	/// <summary>
	/// Hovers the button for a frame, clicks it, and gives its menu a frame to answer.
	/// </summary>
	public static void Click(string label)
	{
		Vector3 pos = Button(label).transform.position;
		Engine.Point(pos.x, pos.y);
		Engine.Frame();
		Engine.Click();
		Frames(2);
	}

	public static void Walk(int frames)
	{
		Engine.Hold(KeyCode.RightArrow);
		Frames(frames);
		Engine.Release(KeyCode.RightArrow);
	}

	public static void Put(GameObject obj, float x, float y)
	{
		obj.transform.position = new Vector3(x, y, 0);
	}

	public static void Pause()
	{
		Engine.Press(KeyCode.Escape);
		Frames(2);
	}
}
