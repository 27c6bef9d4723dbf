/*
 * Drives the engine from a text script: Main prints each scene load, registers the scenes, loads
 * "MainMenu", then hands each input line to Run until input ends or the game quits. Run turns one
 * command into input for the engine (keys, pointer, clicks, slider drags, a SendMessage) or into
 * frames. Show prints the objects, labels and sliders as plain text. Pressed keys and clicks last
 * only one frame, because Engine.Frame clears them at its end, so a "key" or "click" must be
 * followed by "frames" to have any effect.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes, loads "MainMenu" and plays frames from typed commands,
/// one a line, from the file named as the first argument or else standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// A file argument replaces standard input; any further arguments are ignored.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		// This is set before the first Load, so the "MainMenu" load is printed too.
		Engine.SceneLoaded = name => Console.WriteLine("scene loaded: " + name);
		Scenes.Register();
		Engine.Load("MainMenu");
		string line;
		// The quit check comes first, so no line is read after a quit; a null from ReadLine means
		// input has ended.
		while (!Engine.quit && (line = input.ReadLine()) != null)
			Run(line);
		if (Engine.quit)
			Console.WriteLine("quit");
	}

	public static void Run(string line)
	{
		// Removing empty entries lets words be separated by several spaces; a blank line gives no
		// words and is skipped.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		try
		{
			switch (word[0])
			{
				case "frames":
					// "frames 0" or a negative count plays nothing; a quit stops the loop early,
					// so "frames 100" with a quit on the 40th frame plays 40.
					for (int i = int.Parse(word[1]); i > 0 && !Engine.quit; i--)
						Engine.Frame();
					break;
				case "key":
					// The key name must match a KeyCode member, as in "key Return"; "key" presses
					// for one frame, while "hold" keeps the key down until "release".
					Engine.Press(Enum.Parse<KeyCode>(word[1]));
					break;
				case "hold":
					Engine.Hold(Enum.Parse<KeyCode>(word[1]));
					break;
				case "release":
					Engine.Release(Enum.Parse<KeyCode>(word[1]));
					break;
				case "mouse":
					// Parsing uses the invariant culture, so "mouse 1.5 2" always takes a dot as
					// the decimal point.
					Engine.Point(Number(word[1]), Number(word[2]));
					break;
				case "click":
					Engine.Click();
					break;
				case "slider":
					// The index is the slider's position in the draw order of the next OnGUI.
					Engine.Drag(int.Parse(word[1]), Number(word[2]));
					break;
				case "send":
					// Only the fourth word is passed, converted by Argument; any later words are
					// ignored.
					GameObject.Find(word[1]).SendMessage(word[2], word.Length > 3 ? Argument(word[3]) : null);
					break;
				case "show":
					Console.Write(Show());
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
		{
			Console.WriteLine("bad command: " + line);
		}
	}

	/// <summary>
	/// The screen: the scene, frame, timeScale and cursor; each object with its position, what it
	/// shows, its sound and its scripts' public fields of simple types; then the GUI's labels and
	/// sliders.
	/// </summary>
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		// The invariant culture keeps the timeScale printed with a dot; loadedLevel is the build
		// index, for example 1 for "Level 1".
		screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "scene {0} frame {1} timeScale {2} cursor {3}",
			Application.loadedLevel, Engine.frameCount, Time.timeScale, Screen.showCursor ? "shown" : "hidden"));
		foreach (GameObject obj in Engine.Objects)
		{
			screen.Append("  " + obj.name + " " + obj.transform.position);
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
			if (sprite)
				screen.Append(sprite.enabled ? " sprite " + (sprite.sprite ? sprite.sprite.name : "blank") + Alpha(sprite.material.color) : " sprite hidden");
			GUIText text = obj.GetComponent<GUIText>();
			if (text)
				screen.Append(" text \"" + text.text + "\"" + Alpha(text.color));
			Light light = obj.GetComponent<Light>();
			if (light)
				screen.Append(" light " + Format(light.intensity));
			ParticleSystem particles = obj.GetComponent<ParticleSystem>();
			// Particles are listed only after they have been played and until they are cleared, so
			// a stopped system whose particles still show prints "stopped".
			if (particles && particles.shown)
				screen.Append(particles.isPlaying ? " particles playing" : " particles stopped");
			AudioSource sound = obj.GetComponent<AudioSource>();
			if (sound)
				screen.Append(" sound" + (sound.isPlaying ? " playing" : "") + " vol " + Format(sound.volume) + " pan " + Format(sound.pan) + (sound.lastPlayed ? " last " + sound.lastPlayed.name : ""));
			// Each script adds one " | Name field=value..." segment, in component order.
			foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>())
				screen.Append(" | " + script.GetType().Name + Fields(script));
			screen.AppendLine();
		}
		// These are the labels and sliders of the last OnGUI, since Engine.Frame empties both
		// lists before each OnGUI.
		foreach (string label in Engine.labels)
			screen.AppendLine("  label \"" + label + "\"");
		for (int i = 0; i < Engine.sliders.Count; i++)
			screen.AppendLine("  slider " + i + " " + Format(Engine.sliders[i]));
		return screen.ToString();
	}

	static string Fields(MonoBehaviour script)
	{
		StringBuilder fields = new StringBuilder();
		// DeclaredOnly limits this to fields of the script's own class, not fields it inherits.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type type = field.FieldType;
			object value = field.GetValue(script);
			// Floats go through Format, so 1.234 prints as 1.23; other simple types print their
			// own ToString, and references, arrays and lists are skipped.
			if (value is float number)
				fields.Append(" " + field.Name + "=" + Format(number));
			else if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3))
				fields.Append(" " + field.Name + "=" + value);
		}
		return fields.ToString();
	}

	static string Alpha(Color color)
	{
		return " a=" + Format(color.a);
	}

	static string Format(float value)
	{
		// "0.##" keeps at most two decimals and drops trailing zeros: 2f prints "2", 1.5f prints
		// "1.5".
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Int is tried first, so "3" becomes the int 3, "true" a bool and "2.5" a float; anything else
	/// throws FormatException in Number, which Run reports as a bad command.
	/// </summary>
	static object Argument(string word)
	{
		int whole;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
			return whole;
		bool flag;
		if (bool.TryParse(word, out flag))
			return flag;
		return Number(word);
	}
}
