// Stand-in for the Unity engine: Animator, without animation clips. It keeps its parameters; setting a trigger, or a
// bool or int to any value, starts a one-second, non-looping state whose normalizedTime grows by deltaTime each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		float time = 1f;   // nothing playing until a parameter is set

		public int layerCount { get { return 2; } }

		public void SetTrigger(string name) { bools[name] = true; time = 0; }
		public void SetBool(string name, bool value) { bools[name] = value; time = 0; }
		public void SetInteger(string name, int value) { ints[name] = value; time = 0; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

		// The same state on every layer.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(time); }

		internal void Advance(float deltaTime) { time += deltaTime; }

		internal override void Attached()
		{
			bools = new Dictionary<string, bool>(bools);
			ints = new Dictionary<string, int>(ints);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly float time;
		internal AnimatorStateInfo(float time) { this.time = time; }
		public bool loop { get { return false; } }
		public float normalizedTime { get { return time; } }
	}
}
