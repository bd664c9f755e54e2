// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts, and its coroutines.
// Awake/Start/Update/OnDestroy are found by name at any visibility, taking the most derived declaration
// (the game hides them with `new`); Host.Frame calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal Action awake, start, update, onDestroy;

		static readonly string[] lifeCycle = { "Awake", "Start", "Update", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> methodCache = new Dictionary<Type, MethodInfo[]>();

		static MethodInfo[] Methods(Type type)
		{
			if (methodCache.TryGetValue(type, out MethodInfo[] found)) return found;
			found = new MethodInfo[lifeCycle.Length];
			for (int i = 0; i < lifeCycle.Length; i++)
				for (Type t = type; t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
					found[i] = t.GetMethod(lifeCycle[i], BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return methodCache[type] = found;
		}

		Action Bind(MethodInfo m)
		{
			if (m == null) return null;
			if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), this, m);
			return () => m.Invoke(this, null);
		}

		internal override void Attached()
		{
			awoken = started = false;
			MethodInfo[] m = Methods(GetType());
			awake = Bind(m[0]); start = Bind(m[1]); update = Bind(m[2]); onDestroy = Bind(m[3]);
		}

		internal void Call(Action method) { if (method != null) method(); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			c.Step();
			if (!c.Done) Host.coroutines.Add(c);
			return c;
		}
	}

	// A running coroutine: a stack of enumerators; a yielded IEnumerator runs nested, anything else waits one frame.
	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int lastFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal bool Done { get { return stack.Count == 0; } }

		// Stops with its object (destroyed or inactive), as Unity does; disabling the script does not stop it.
		internal void Step()
		{
			lastFrame = Host.frame;
			if (owner.Dead || !owner.gameObject.activeInHierarchy) { stack.Clear(); return; }
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
				return;
			}
		}
	}
}
