// Stand-in for the Unity 4 player loop and its static services (Time, Input, Screen, Application,
// PlayerPrefs, Debug). Engine is the stand-in's own class, not Unity's API: the host runs frames,
// feeds input and reads what was drawn through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static double time, realTime;
		internal static int frame;
		static float physicsTime;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Set by Application.Quit and Application.LoadLevel; the host acts on them after the frame.</summary>
		public static bool quit, loadLevel;
		/// <summary>What the last frame's OnGUI drew, in order.</summary>
		public static readonly List<Drawn> screen = new List<Drawn>();
		/// <summary>Every line logged since the scene was last emptied.</summary>
		public static readonly List<string> log = new List<string>();

		/// <summary>Takes a GameObject and its children out of the scene, to be copied by Instantiate.</summary>
		public static void Prefab(GameObject go)
		{
			scene.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
		}

		/// <summary>The first GameObject in the scene with that name, active or not.</summary>
		public static GameObject Find(string name)
		{
			return scene.Find(go => go.name == name);
		}

		/// <summary>Empties the scene and the pending input.</summary>
		public static void Clear()
		{
			foreach (var go in scene) go.destroyed = true;
			scene.Clear(); coroutines.Clear(); doomed.Clear(); screen.Clear(); log.Clear();
			Physics.Clear();
			Input.Clear();
			GUI.click = null; GUI.typed = null;
			quit = loadLevel = false;
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float delta)
		{
			frame++;
			Time.deltaTime = delta * Time.timeScale;
			time += Time.deltaTime;
			realTime += delta;
			Each(b => !b.started, b => { b.started = true; Call(b, "Start"); });
			for (physicsTime += Time.deltaTime; physicsTime >= 0.02f; physicsTime -= 0.02f)
			{
				Each(b => b.started, b => Call(b, "FixedUpdate"));
				Physics.Step(0.02f);
			}
			Each(b => b.started, b => Call(b, "Update"));
			foreach (var go in scene.ToArray()) if (go.active) foreach (var c in go.components.ToArray()) c.Tick(Time.deltaTime);
			foreach (var co in coroutines.ToArray())
			{
				if (co.owner.gameObject == null || !co.owner.gameObject.active) co.done = true;
				if (!co.done && co.frame != frame && co.ready) co.Step();
			}
			coroutines.RemoveAll(co => co.done);
			screen.Clear();
			Each(b => b.started, b => Call(b, "OnGUI"));
			GUI.click = null; GUI.typed = null;
			foreach (var obj in doomed.ToArray()) Remove(obj);
			doomed.Clear();
		}

		static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
		{
			foreach (var go in scene.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour b && go.active && b.enabled && !b.destroyed && when(b)) act(b);
		}

		static void Remove(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) Remove(child.gameObject);
				go.transform.parent = null;
				scene.Remove(go);
				foreach (var c in go.components) c.destroyed = true;
			}
			else if (obj is Component c && (object)c.gameObject != null) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
				methods[(type, name)] = m;
			}
			return m;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m != null) Invoke(b, m, null, false);
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object value, bool hasValue)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type type = ps[0].ParameterType;
				if (!hasValue || value == null) value = type.IsValueType ? Activator.CreateInstance(type) : null;
				else if (!type.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				args = new[] { value };
			}
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, bool require)
		{
			if (!go.active) return;
			bool received = false;
			foreach (var c in go.components.ToArray())
			{
				MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), name) : null;
				if (m == null) continue;
				received = true;
				Invoke((MonoBehaviour)c, m, value, hasValue);
			}
			if (!received && require) Log("SendMessage " + name + " has no receiver!");
		}

		internal static void Report(Exception e)
		{
			Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}

		internal static void Log(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		// The host's input, taking effect in the next frame.
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
		public static void Type(string text) { GUI.typed = text; }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void Press(string name) { Input.held.Add(name); Input.downFrame[name] = frame + 1; }
		public static void Release(string name) { Input.held.Remove(name); }

		/// <summary>Lands the finger at (x, y), pixels from the top left, or moves it there when it is down.</summary>
		public static void Touch(float x, float y)
		{
			if (!Input.fingerDown)
			{
				Input.fingerDown = true;
				Input.landFrame = frame + 1;
				Input.taps = realTime - Input.liftTime <= 0.5 ? Input.taps + 1 : 1;
			}
			else Input.moveFrame = frame + 1;
			Input.finger = new Vector2(x, Screen.height - y);
		}

		public static void Lift()
		{
			if (!Input.fingerDown) return;
			Input.fingerDown = false;
			Input.liftFrame = frame + 1;
			Input.liftTime = realTime;
		}
	}

	public struct Drawn
	{
		public string kind, text;
		public Rect rect;
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" at {2:0.#},{3:0.#} size {4:0.#}x{5:0.#}", kind, text, rect.x, rect.y, rect.width, rect.height);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
		internal static bool fingerDown;
		internal static Vector2 finger;
		internal static int landFrame, moveFrame, liftFrame, taps;
		internal static double liftTime = -1;

		internal static void Clear()
		{
			axes.Clear(); held.Clear(); downFrame.Clear();
			fingerDown = false; taps = 0; liftFrame = 0; liftTime = -1;
		}

		/// <summary>
		/// Returns the host's value at once, with none of the smoothing Unity applies to keyboard
		/// axes.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return downFrame.TryGetValue(name, out int f) && f == Engine.frame; }
		/// <summary>
		/// Keys are read as buttons of the same name, so the host's "press Escape" makes
		/// GetKeyDown(KeyCode.Escape) true for one frame; Unity keeps keys and virtual buttons
		/// apart.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static int touchCount { get { return fingerDown || liftFrame == Engine.frame ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			// The index is ignored and the one finger is always returned, whereas Unity throws for
			// an index not below touchCount.
			TouchPhase phase = !fingerDown ? TouchPhase.Ended : landFrame == Engine.frame ? TouchPhase.Began : moveFrame == Engine.frame ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = finger, phase = phase, tapCount = taps };
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static float dpi = 160;
	}

	public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }

	public static class Application
	{
		static string dataPath;
		public static bool isEditor = true;
		public static int targetFrameRate;

		public static string persistentDataPath
		{
			get { return dataPath; }
			// Settable here, unlike Unity, where it is read-only: setting it creates the folder
			// and reloads PlayerPrefs from it.
			set { Directory.CreateDirectory(value); dataPath = value; PlayerPrefs.Load(); }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				// Read from the LANG environment variable rather than from the system language
				// setting as in Unity; when LANG is unset the result is English.
				return lang.StartsWith("ru") ? SystemLanguage.Russian : lang.StartsWith("be") ? SystemLanguage.Belarusian : lang.StartsWith("uk") ? SystemLanguage.Ukrainian : SystemLanguage.English;
			}
		}

		public static bool isWebPlayer { get { return false; } }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
		/// <summary>
		/// The index is ignored. The flag only makes Commands.Frame empty the scene and run
		/// Scene.Build again after the frame, whereas Unity loads the level with that index.
		/// </summary>
		public static void LoadLevel(int index) { Engine.loadLevel = true; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p[1] == "int") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
			}
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			// Each set rewrites the whole file at once, while Unity writes PlayerPrefs to disk on
			// quit or PlayerPrefs.Save; before persistentDataPath is set, values stay in memory
			// only.
			if (Application.persistentDataPath == null) return;
			var lines = new List<string>();
			foreach (var pair in values)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}
}
