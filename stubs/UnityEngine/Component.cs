// Stand-in for the Unity engine: Component (a part of a GameObject), Behaviour (can be enabled) and [SerializeField].
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }

		internal override bool Dead { get { return destroyed || m_gameObject == null || m_gameObject.destroyed; } }

		// Called when the component joins an object: by AddComponent and for each copy that Instantiate makes.
		internal virtual void Attached() { }

		internal void DestroyComponent()
		{
			if (this is MonoBehaviour mb && mb.awoken) mb.Call(mb.onDestroy);
			destroyed = true;
			m_gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
