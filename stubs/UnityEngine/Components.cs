// Stand-in for the Unity engine, not Unity's code: the components that hold what an object shows
// and plays. Nothing is drawn or heard: each keeps its state for the host to print.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public Material material = new Material();

		/// <summary>
		/// Each copy gets its own material, so fading one copy fades no other.
		/// </summary>
		internal override Component CopyTo(GameObject target)
		{
			Renderer copy = (Renderer)base.CopyTo(target);
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
				color = value;
		}
	}

	/// <summary>
	/// Its colour is its material's; the screen keeps it within 0 to 1.
	/// </summary>
	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();

		public Color color
		{
			get { return material.color; }
			set { material.color = new Color(Mathf.Clamp01(value.r), Mathf.Clamp01(value.g), Mathf.Clamp01(value.b), Mathf.Clamp01(value.a)); }
		}

		internal override Component CopyTo(GameObject target)
		{
			GUIText copy = (GUIText)base.CopyTo(target);
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera of the object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
				return obj ? obj.GetComponent<Camera>() : null;
			}
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Keeps volume (0 to 1), pan (-1 to 1), whether it plays and the last clip played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private float sourceVolume = 1f;
		private float sourcePan;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed { get; private set; }

		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = Mathf.Clamp01(value); }
		}

		public float pan
		{
			get { return sourcePan; }
			set { sourcePan = Mathf.Clamp(value, -1f, 1f); }
		}

		public void Play()
		{
			isPlaying = true;
			lastPlayed = clip;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			lastPlayed = oneShot;
		}
	}

	/// <summary>
	/// Keeps its parameters and the state it was told to play.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
		public string state { get; private set; }

		public void SetBool(string parameter, bool value)
		{
			bools[parameter] = value;
		}

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	/// <summary>
	/// Play emits, Stop ends emission and leaves the particles shown, Clear removes them.
	/// </summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool shown { get; private set; }

		public void Play()
		{
			isPlaying = shown = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
			shown = false;
		}
	}

	public class Sprite : Object
	{
	}

	public class GUISkin : Object
	{
	}

	/// <summary>
	/// The art is missing: every load gives a blank placeholder of the asked type, named after the
	/// path.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
	}

	/// <summary>
	/// Lays nothing out: it keeps the labels and sliders drawn this frame for the host.
	/// </summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginVertical()
		{
		}

		public static void EndVertical()
		{
		}

		public static void FlexibleSpace()
		{
		}

		public static void Space(float pixels)
		{
		}

		public static void Label(string text)
		{
			Engine.labels.Add(text);
		}

		/// <summary>
		/// Returns the value, or the value the host dragged this slider to.
		/// </summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue)
		{
			return Engine.Slider(value, leftValue, rightValue);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
