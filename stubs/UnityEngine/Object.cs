// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
// Keeps a name, Unity's "fake null" (a destroyed object compares equal to null), Destroy, Instantiate and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Gives engine objects a name and Unity-style null comparison through the Dead flag, and runs
	/// Destroy, DontDestroyOnLoad, lookup and Instantiate over the host's object list, where
	/// Instantiate copies a GameObject's hierarchy and points references at the copies.
	/// </summary>
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal virtual bool Dead { get { return destroyed; } }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.Dead; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyTree(true);
			else if (obj is Component c && !(c is Transform)) c.DestroyComponent();
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// For a child object, this stub keeps its whole root hierarchy, whereas Unity keeps
			// only root objects and logs a warning otherwise.
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		// Components of type T on every object active in the hierarchy, in creation order.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Host.objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
			if (t != null) t.localPosition = position;
			return copy;
		}

		// Copies the whole hierarchy of a GameObject (or of a component's GameObject), then points every field that
		// referred to something inside the original hierarchy at its copy, as Unity does.
		static Object Copy(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) { Object asset = (Object)original.MemberwiseClone(); asset.destroyed = false; return asset; }
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copies = new List<Object>();
			CloneTree(go, map, copies);
			foreach (Object c in copies) Remap(c, map);
			var root = (GameObject)map[go];
			root.transform.m_parent = null;
			root.name = go.name + "(Clone)";
			foreach (Object c in copies)
			{
				if (c is GameObject g) { g.asset = false; g.kept = false; Host.objects.Add(g); }
				else ((Component)c).Attached();
			}
			if (root.activeInHierarchy) Host.Activate(root);
			return map[original];
		}

		static void CloneTree(GameObject go, Dictionary<Object, Object> map, List<Object> copies)
		{
			var clone = (GameObject)go.MemberwiseClone();
			map[go] = clone;
			copies.Add(clone);
			foreach (Component c in go.components)
			{
				if (c.destroyed) continue;
				var cc = (Object)c.MemberwiseClone();
				map[c] = cc;
				copies.Add(cc);
			}
			foreach (Transform child in go.transform.m_children) CloneTree(child.gameObject, map, copies);
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}

		static object Mapped(object value, Dictionary<Object, Object> map)
		{
			return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
		}

		// Object fields, arrays and List<T> of objects are pointed at the copies; arrays and such lists become the copy's own.
		static void Remap(Object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				object value = f.GetValue(target);
				if (value is Object) f.SetValue(target, Mapped(value, map));
				else if (value is Array a)
				{
					var b = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < b.Length; i++) b.SetValue(Mapped(b.GetValue(i), map), i);
					f.SetValue(target, b);
				}
				else if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
					&& typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
				{
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) copy.Add(Mapped(item, map));
					f.SetValue(target, copy);
				}
			}
		}
	}
}
