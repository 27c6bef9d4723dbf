// Stand-in for the Unity engine, not Unity's code: the scene, the frame loop at 60 frames a second,
// scene loading, time, input and the screen. Engine is the host's side: the example and the tests
// register scenes, set input and play frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public IEnumerator body;
			public double wakeTime;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<string> sceneNames = new List<string>();
		private static readonly List<Action> sceneBuilders = new List<Action>();
		private static readonly List<MonoBehaviour> sleeping = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static bool building;
		internal static string pendingLevel;
		internal static double time;

		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static bool mouseDown;
		private static Vector2? pointer;
		private static readonly Dictionary<int, float> drags = new Dictionary<int, float>();
		private static int sliderCount;

		public static int frameCount { get; private set; }
		public static bool quit { get; internal set; }
		public static readonly List<string> labels = new List<string>();
		public static readonly List<float> sliders = new List<float>();
		public static Action<string> SceneLoaded;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>
		/// Forgets the scenes, the input, the time scale and a quit, for a new run in the same process.
		/// </summary>
		public static void Reset()
		{
			sceneNames.Clear();
			sceneBuilders.Clear();
			keysDown.Clear();
			keysHeld.Clear();
			drags.Clear();
			mouseDown = false;
			pointer = null;
			pendingLevel = null;
			quit = false;
			Time.timeScale = 1f;
		}

		/// <summary>
		/// Scenes are numbered in the order they are added.
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		public static void NameLayer(int layer, string name)
		{
			LayerMask.names[layer] = name;
		}

		/// <summary>
		/// Takes the object and its children out of the scene: it is kept only to be instantiated.
		/// </summary>
		public static GameObject MakePrefab(GameObject obj)
		{
			obj.prefab = true;
			objects.Remove(obj);
			foreach (Transform child in obj.transform)
				MakePrefab(child.gameObject);
			return obj;
		}

		public static void Press(KeyCode key)
		{
			keysDown.Add(key);
		}

		public static void Hold(KeyCode key)
		{
			keysDown.Add(key);
			keysHeld.Add(key);
		}

		public static void Release(KeyCode key)
		{
			keysHeld.Remove(key);
		}

		public static void Click()
		{
			mouseDown = true;
		}

		public static void Point(float x, float y)
		{
			pointer = new Vector2(x, y);
		}

		/// <summary>
		/// The index-th slider drawn by the next OnGUI returns value.
		/// </summary>
		public static void Drag(int index, float value)
		{
			drags[index] = value;
		}

		internal static float Slider(float value, float min, float max)
		{
			float dragged;
			if (drags.TryGetValue(sliderCount++, out dragged))
				value = Mathf.Clamp(dragged, min, max);
			sliders.Add(value);
			return value;
		}

		/// <summary>
		/// Destroys every scene object and builds the named scene; its scripts wake once all of
		/// its objects are made.
		/// </summary>
		public static void Load(string name)
		{
			int index = sceneNames.IndexOf(name);
			if (index < 0)
				throw new ArgumentException("no scene named " + name);
			foreach (GameObject obj in objects.ToArray())
				Remove(obj);
			doomed.Clear();
			Application.loadedLevel = index;
			building = true;
			sceneBuilders[index]();
			building = false;
			foreach (MonoBehaviour script in sleeping.ToArray())
				Awake(script);
			sleeping.Clear();
			if (SceneLoaded != null)
				SceneLoaded(name);
		}

		/// <summary>
		/// One frame: Starts, FixedUpdate and physics while time runs, OnMouseOver, Update,
		/// coroutines, OnGUI, destroys, then a pending scene load.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			// deltaTime is always timeScale / 60 in this stub, a fixed step, unlike Unity, where
			// it is the measured time of the last frame.
			time += Time.deltaTime;
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().FindAll(script => !script.started)).Count > 0)
			{
				foreach (MonoBehaviour script in fresh)
				{
					script.started = true;
					Call(script, "Start", null);
				}
			}
			// FixedUpdate and the physics step run exactly once a frame whenever timeScale is
			// above 0, unlike Unity, which runs them on their own fixed timestep, zero or more
			// times per frame.
			if (Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				Physics2D.Step();
			}
			if (pointer.HasValue)
			{
				foreach (Collider2D collider in Colliders())
					if (collider.gameObject.layer != 2 && collider.Contains(pointer.Value))
						Send(collider.gameObject, "OnMouseOver", null);
			}
			Broadcast("Update");
			foreach (MonoBehaviour script in Scripts())
			{
				foreach (Routine routine in script.routines.ToArray())
					if (!script.destroyed && routine.frame < frameCount && time >= routine.wakeTime - 1e-6)
						Advance(script, routine);
			}
			labels.Clear();
			sliders.Clear();
			sliderCount = 0;
			Broadcast("OnGUI");
			drags.Clear();
			foreach (KeyValuePair<Object, double> doom in doomed.ToArray())
			{
				if (time >= doom.Value - 1e-6)
				{
					doomed.Remove(doom);
					Remove(doom.Key);
				}
			}
			keysDown.Clear();
			mouseDown = false;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject obj in objects.ToArray())
				foreach (Component component in obj.components)
					if (component is MonoBehaviour script)
						scripts.Add(script);
			return scripts;
		}

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject obj in objects)
				foreach (Component component in obj.components)
					if (component is Collider2D collider && collider.enabled)
						colliders.Add(collider);
			return colliders;
		}

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.enabled && script.started)
					Call(script, message, null);
		}

		internal static void Send(GameObject obj, string message, object value)
		{
			foreach (Component component in obj.components.ToArray())
				if (component is MonoBehaviour script)
					Call(script, message, value);
		}

		/// <summary>
		/// Calls the script's method of that name, public or not; an exception is logged and the
		/// frame goes on, as in the engine.
		/// </summary>
		internal static bool Call(MonoBehaviour script, string message, object value)
		{
			if (script.destroyed)
				return false;
			Type type = script.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = null;
			if (parameters.Length == 1)
			{
				if (value == null && parameters[0].HasDefaultValue)
					value = parameters[0].DefaultValue;
				else if (value is IConvertible)
					value = Convert.ChangeType(value, parameters[0].ParameterType);
				arguments = new[] { value };
			}
			try
			{
				method.Invoke(script, arguments);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(type.Name + "." + message + ": " + e.InnerException);
			}
			return true;
		}

		internal static void Awake(MonoBehaviour script)
		{
			if (building)
				sleeping.Add(script);
			else if (!script.gameObject.prefab)
				Call(script, "Awake", null);
		}

		internal static void StartRoutine(MonoBehaviour script, IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			script.routines.Add(routine);
			Advance(script, routine);
		}

		private static void Advance(MonoBehaviour script, Routine routine)
		{
			bool running = false;
			try
			{
				running = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(script.GetType().Name + " coroutine: " + e);
			}
			if (!running)
			{
				script.routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frameCount;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, including a
			// nested coroutine, resumes it on the next frame, unlike Unity, which waits for a
			// yielded coroutine to finish.
			routine.wakeTime = wait == null ? 0 : time + wait.seconds;
		}

		internal static GameObject Copy(GameObject original, Transform parent, List<MonoBehaviour> scripts)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components)
			{
				if (component is Transform)
					continue;
				if (component.CopyTo(copy) is MonoBehaviour script)
					scripts.Add(script);
			}
			foreach (Transform child in original.transform)
				Copy(child.gameObject, copy.transform, scripts);
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame, or once the seconds have passed in game time.
		/// </summary>
		internal static void Destroy(Object obj, float seconds)
		{
			if (!(obj is null))
				doomed.Add(new KeyValuePair<Object, double>(obj, time + seconds));
		}

		private static void Remove(Object obj)
		{
			if (obj.destroyed)
				return;
			obj.destroyed = true;
			if (obj is GameObject gameObj)
			{
				foreach (Transform child in gameObj.transform)
					Remove(child.gameObject);
				if (!(gameObj.transform.parent is null))
					gameObj.transform.parent.children.Remove(gameObj.transform);
				foreach (Component component in gameObj.components)
					component.destroyed = true;
				objects.Remove(gameObj);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = Engine.sceneNames[index];
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these key names exist in this stub, and their numbers differ from Unity's KeyCode
		/// values.
		/// </summary>
		None, Return, Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, S, W
	}

	public static class Input
	{
		public static bool anyKeyDown { get { return Engine.keysDown.Count > 0 || Engine.mouseDown; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 can report a click in this stub; Unity also reports the other mouse
			// buttons.
			return button == 0 && Engine.mouseDown;
		}

		/// <summary>
		/// "Horizontal": -1 for LeftArrow or A, 1 for RightArrow or D, held or pressed this frame.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			// The axis jumps straight to -1, 0 or 1, with no smoothing, unlike Unity's keyboard
			// axes, which ramp up and down.
			if (axisName != "Horizontal")
				throw new ArgumentException("Input Axis " + axisName + " is not set up");
			float axis = 0;
			if (Held(KeyCode.LeftArrow) || Held(KeyCode.A))
				axis -= 1;
			if (Held(KeyCode.RightArrow) || Held(KeyCode.D))
				axis += 1;
			return axis;
		}

		private static bool Held(KeyCode key)
		{
			return Engine.keysHeld.Contains(key) || Engine.keysDown.Contains(key);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1024 by 768 and can be assigned, unlike Unity, where these are
		/// read-only and report the real window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}
}
