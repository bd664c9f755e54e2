// The Unity host for Escape102: starts the engine stand-in with the persistent main objects, builds each scene when it
// loads, runs frames at 30 a second, delivers taps and pointer drags, and prints what changed.
// The example program and the tests both drive the game through this class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Escape102Host
{
	public const int FPS = 30;
	public const float FRAME_TIME = 1f / FPS;

	static readonly Dictionary<Text, string> s_texts = new Dictionary<Text, string>(ReferenceEqualityComparer.Instance);
	static int s_bg = int.MinValue;
	static Vector3 s_pointer;

	// The scene loaded last
	public static string SceneName { get; private set; }

	// A fresh start of the app: a new engine, fresh save data in memory (as a new process has; the string table, once
	// read, stays), the main objects, the prefabs, then BootScene. Nothing runs until the first frame.
	public static void Start()
	{
		Host.Reset();
		GlobalData.SetSaveData(new SaveData());
		s_texts.Clear();
		s_bg = int.MinValue;
		s_pointer = Vector3.zero;
		SceneName = null;
		MainObjects.Build();
		Scenes.RegisterPrefabs();
		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.LoadScene("BootScene");
	}

	static void OnSceneLoaded(string name)
	{
		SceneName = name;
		s_bg = int.MinValue;
		foreach (Text t in s_texts.Keys.ToArray())
			if (t == null) s_texts.Remove(t);
		Host.Print("scene " + name);
		Scenes.Build(name);
	}

	// ----------------------------------------
	// Frames

	// When true, each frame also waits out its 1/30 s of real time, as on the phone, so that the game's file threads
	// (AliFile) and web requests keep pace with the frames as they do there. The example program plays in real time.
	public static bool RealTime { get; set; }
	static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();
	static double s_nextFrame;

	public static void Frame()
	{
		if (RealTime)
		{
			double now = s_clock.Elapsed.TotalSeconds;
			if (s_nextFrame > now) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(s_nextFrame - now));
			s_nextFrame = Math.Max(now, s_nextFrame) + FRAME_TIME;
		}
		Host.Frame(FRAME_TIME);
	}

	public static void Run(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds * FPS));
		for (int i = 0; i < frames; i++) Frame();
	}

	// Runs frames until the condition holds (true) or the time is up (false)
	public static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
	{
		for (int i = 0; i < maxSeconds * FPS; i++)
		{
			if (condition()) return true;
			Frame();
		}
		return condition();
	}

	// ----------------------------------------
	// Input

	// The first object with that name active in the hierarchy, or null
	public static GameObject Find(string name) { return GameObject.Find(name); }

	// The component T on the active object with that name
	public static T Get<T>(string name)
	{
		GameObject go = Find(name);
		if (go == null) throw new InvalidOperationException("no active object " + name);
		return go.GetComponent<T>();
	}

	// A UI button's On Click: calls method (with arg: int, bool, string or none) on the first script of the active
	// object name that has it, then runs one frame. Throws when there is no such object or method.
	public static void Tap(string name, string method = "OnClick", object arg = null)
	{
		GameObject go = Find(name);
		if (go == null) throw new InvalidOperationException("no active object " + name);
		foreach (MonoBehaviour mb in Scripts(go))
		{
			MethodInfo m = FindMethod(mb.GetType(), method, arg);
			if (m == null) continue;
			try
			{
				m.Invoke(mb, arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			Frame();
			return;
		}
		throw new InvalidOperationException("no script on " + name + " has a public " + method + "(" + (arg == null ? "" : arg.GetType().Name) + ")");
	}

	static MethodInfo FindMethod(Type type, string name, object arg)
	{
		int count = arg == null ? 0 : 1;
		MethodInfo best = null;
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
		{
			ParameterInfo[] p = m.GetParameters();
			if (m.Name != name || p.Length != count || (count == 1 && Convert(arg, p[0].ParameterType) == null)) continue;
			// the most derived declaration wins (Pato.OnClick hides ItemDetailObject.OnClick)
			if (best == null || m.DeclaringType.IsSubclassOf(best.DeclaringType)) best = m;
		}
		return best;
	}

	// The argument as the parameter's type (an int also fits an enum or a float), or null
	static object Convert(object arg, Type type)
	{
		if (type.IsInstanceOfType(arg)) return arg;
		if (arg is int i && type.IsEnum) return Enum.ToObject(type, i);
		if (arg is int f && type == typeof(float)) return (float)f;
		return null;
	}

	// Presses the pointer at (x, y) in screen pixels over the EventTrigger of name (or of a child), then one frame
	public static void Down(string name, float x, float y)
	{
		GameObject go = Find(name);
		if (go == null) throw new InvalidOperationException("no active object " + name);
		EventTrigger trigger = Components<EventTrigger>(go).FirstOrDefault();
		if (trigger == null) throw new InvalidOperationException("no EventTrigger on " + name);
		s_pointer = new Vector3(x, y, 0);
		Input.SetMouse(s_pointer, true);
		trigger.OnPointerDown(new PointerEventData { pointerId = -1 });
		Frame();
	}

	// Drags the pressed pointer to (x, y), then one frame
	public static void Move(float x, float y)
	{
		s_pointer = new Vector3(x, y, 0);
		Input.SetMouse(s_pointer, true);
		Frame();
	}

	// Releases the pointer, then one frame
	public static void Up()
	{
		Input.SetMouse(s_pointer, false);
		Frame();
	}

	// ----------------------------------------
	// Output

	// Prints the active objects under name (every root when null), indented, with their scripts and texts
	public static void Dump(string name = null)
	{
		ILookup<GameObject, Component> parts = UnityEngine.Object.FindObjectsOfType<Component>().ToLookup(c => c.gameObject);
		if (name == null)
		{
			foreach (GameObject root in Host.RootObjects)
				if (root.activeSelf) Dump(root, 0, parts);
			return;
		}
		GameObject go = Find(name);
		if (go == null) throw new InvalidOperationException("no active object " + name);
		Dump(go, 0, parts);
	}

	static void Dump(GameObject go, int depth, ILookup<GameObject, Component> parts)
	{
		string line = new string(' ', depth * 2) + go.name;
		string[] scripts = parts[go].Where(c => c is MonoBehaviour && c.GetType().Assembly != typeof(GameObject).Assembly
			&& c.GetType().Namespace == null).Select(c => c.GetType().Name).ToArray();
		if (scripts.Length > 0) line += " [" + string.Join(" ", scripts) + "]";
		Text text = go.GetComponent<Text>();
		if (text != null) line += ": \"" + OneLine(text.text) + "\"";
		Host.Print(line);
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			if (child.activeSelf) Dump(child, depth + 1, parts);
		}
	}

	// Prints each text that changed on an active object since the last call, and the room when it changed
	public static void PrintChanges()
	{
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			string old, now = t.text ?? string.Empty;
			if (!s_texts.TryGetValue(t, out old)) old = string.Empty;
			if (now != old) Host.Print("text " + t.name + ": " + OneLine(now));
			s_texts[t] = now;
		}
		if (SceneName == "GameMainScene" && GlobalData.GetBgNo() != s_bg)
		{
			s_bg = GlobalData.GetBgNo();
			Host.Print("bg " + s_bg);
		}
	}

	static string OneLine(string s) { return (s ?? string.Empty).Replace("\r", "").Replace("\n", "\\n"); }

	// ----------------------------------------
	// Typed commands (see README): tap NAME [METHOD] [ARG] | down NAME X Y | move X Y | up | wait S | dump [NAME] | quit.
	// Runs one, then prints what changed. False on quit.
	public static bool Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		try
		{
			switch (w[0])
			{
			case "tap":
				Need(w, 2, 4);
				Tap(w[1], w.Length > 2 ? w[2] : "OnClick", w.Length > 3 ? ParseArg(w[3]) : null);
				break;
			case "down":
				Need(w, 4, 4);
				Down(w[1], Number(w[2]), Number(w[3]));
				break;
			case "move":
				Need(w, 3, 3);
				Move(Number(w[1]), Number(w[2]));
				break;
			case "up":
				Need(w, 1, 1);
				Up();
				break;
			case "wait":
				Need(w, 2, 2);
				Wait(Number(w[1]));
				break;
			case "dump":
				Need(w, 1, 2);
				Dump(w.Length > 1 ? w[1] : null);
				break;
			case "quit":
				return false;
			default:
				throw new ArgumentException("unknown command " + w[0] + " (tap, down, move, up, wait, dump, quit)");
			}
		}
		catch (Exception e)
		{
			Host.Print("error " + e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}
		PrintChanges();
		return true;
	}

	// Frames as Run, but an error in a script is reported and the frames go on (Unity logs it and runs the next frame);
	// the same error again is reported once.
	static void Wait(float seconds)
	{
		string last = null;
		int frames = Math.Max(1, (int)Math.Round(seconds * FPS));
		for (int i = 0; i < frames; i++)
		{
			try
			{
				Frame();
			}
			catch (Exception e)
			{
				string message = "error " + e.GetType().Name + ": " + e.Message;
				if (message == last) continue;
				last = message;
				Host.Print(message);
				Console.Error.WriteLine(e);
			}
		}
	}

	static void Need(string[] w, int min, int max)
	{
		if (w.Length < min || w.Length > max) throw new ArgumentException("wrong number of words for " + w[0]);
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object ParseArg(string s)
	{
		int i;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (s == "true" || s == "false") return s == "true";
		return s;
	}

	// ----------------------------------------

	static IEnumerable<MonoBehaviour> Scripts(GameObject go)
	{
		return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.gameObject == go);
	}

	// The components T of go, then of its active children, in creation order (go must be active)
	static IEnumerable<T> Components<T>(GameObject go) where T : Component
	{
		T[] all = UnityEngine.Object.FindObjectsOfType<T>();
		return all.Where(c => c.gameObject == go).Concat(all.Where(c => c.gameObject != go && IsUnder(c.transform, go.transform)));
	}

	static bool IsUnder(Transform t, Transform ancestor)
	{
		for (; t != null; t = t.parent)
			if (t == ancestor) return true;
		return false;
	}
}
