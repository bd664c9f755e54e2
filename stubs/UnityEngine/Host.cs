// Stand-in for the Unity engine's player loop: the host program (the example, the tests) drives frames through Host,
// and every stand-in prints what the player would see or hear through Host.Print. Also Time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();   // live scene objects, creation order
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;
		internal static bool inFrame;

		public static TextWriter Output { get; set; } = Console.Out;
		public static void Print(string line) { Output.WriteLine(line); }

		// Raised by Reset, for the other stand-ins' own static state.
		public static event Action Resetting;

		public static IReadOnlyList<GameObject> RootObjects
		{
			get { return objects.FindAll(go => !go.destroyed && go.transform.parent == null); }
		}

		// One frame: Start (once) then Update on the enabled scripts of active objects, coroutines, animators and audio;
		// a scene load asked for during the frame happens at its end. As in Unity, a script's exception does not stop
		// the frame: the first one is thrown again to the host once the frame is over.
		public static void Frame(float deltaTime)
		{
			ExceptionDispatchInfo error = null;
			Action<Action> guard = call => { try { call(); } catch (Exception e) { error = error ?? ExceptionDispatchInfo.Capture(e); } };
			frame++;
			inFrame = true;
			Time.deltaTime = deltaTime;
			try
			{
				GameObject[] snapshot = objects.ToArray();
				foreach (MonoBehaviour mb in Scripts(snapshot))
					if (!mb.started) { mb.started = true; guard(() => mb.Call(mb.start)); }
				// Only Start and Update run in this loop; Unity's player loop also runs
				// FixedUpdate and LateUpdate.
				foreach (MonoBehaviour mb in Scripts(snapshot))
					if (mb.started) guard(() => mb.Call(mb.update));
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.Done && c.lastFrame < frame) guard(c.Step);
				coroutines.RemoveAll(c => c.Done);
				foreach (GameObject go in snapshot)
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							if (c is Animator a && a.enabled) a.Advance(deltaTime);
							else if (c is AudioSource s && s.enabled) s.Advance(deltaTime);
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
				SceneManager.ApplyPending();
			}
			error?.Throw();
		}

		// Enabled scripts on live objects active in the hierarchy, checked as the loop reaches each one.
		static IEnumerable<MonoBehaviour> Scripts(GameObject[] snapshot)
		{
			foreach (GameObject go in snapshot)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && go.activeInHierarchy) yield return mb;
			}
		}

		// Awake for the scripts not yet awoken on an object that is active in the hierarchy, and down its active children.
		internal static void Activate(GameObject go)
		{
			if (go.asset || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && go.activeInHierarchy) { mb.awoken = true; mb.Call(mb.awake); }
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		// A fresh engine: every object destroyed (kept ones too), and the stand-ins' static state cleared.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) go.DestroyTree(true);
			objects.Clear();
			coroutines.Clear();
			frame = 0;
			inFrame = false;
			Time.deltaTime = 0;
			Input.Reset();
			QualitySettings.vSyncCount = 0;
			SceneManager.Reset();
			Resetting?.Invoke();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}
}
