// Stand-in for the Unity engine: UnityEngine.GameObject: a name, an active flag, a RectTransform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform m_transform;
		internal bool m_active = true;
		internal bool kept;   // DontDestroyOnLoad
		internal bool asset;  // a prefab: outside the scene, no life cycle (see MakeAsset)

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new RectTransform();
			m_transform.m_gameObject = this;
			components.Add(m_transform);
			Host.objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only Awake runs on activation here; Unity also calls OnEnable, and OnDisable when
			// the object goes inactive.
			if (m_active == value) return;
			m_active = value;
			if (activeInHierarchy) Host.Activate(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			components.Add(c);
			c.Attached();
			if (activeInHierarchy) Host.Activate(this);
			return c;
		}

		// The first live object active in the hierarchy with that name, in creation order.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		// For the Addressables stand-in: takes this object and its children out of the scene, as a prefab asset:
		// not found, not updated, not destroyed by a scene load; Instantiate makes live copies of it.
		internal void MakeAsset()
		{
			if (m_transform.m_parent != null) { m_transform.m_parent.m_children.Remove(m_transform); m_transform.m_parent = null; }
			Host.objects.RemoveAll(go => go.transform.IsUnder(m_transform));
			MarkAsset();
		}

		void MarkAsset()
		{
			asset = true;
			foreach (Transform child in m_transform.m_children) child.gameObject.MarkAsset();
		}

		internal void DestroyTree(bool detach)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !c.destroyed) mb.Call(mb.onDestroy);
			foreach (Transform child in m_transform.m_children.ToArray()) child.gameObject.DestroyTree(false);
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			if (detach && m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
			if (detach) Host.objects.RemoveAll(go => go.destroyed);
		}
	}
}
