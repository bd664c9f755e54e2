// The host's stand-in for Unity's scene files: blank objects, named, with the components the game's scripts reach.
// A scene here holds only what the scripts find by name or hold in serialized fields; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Placeholders
{
	// Game components that a serialized field of their type refers to (the scene's GameMainScene, the rooms, ...)
	static readonly Dictionary<Type, Component> s_known = new Dictionary<Type, Component>();

	public static void ClearKnown() { s_known.Clear(); }

	public static T Known<T>(T component) where T : Component
	{
		s_known[component.GetType()] = component;
		return component;
	}

	// A new object under parent (a root when parent is null) with the given components. Roots are built inactive
	// (the builder activates them once their fields are filled, as Unity deserializes a scene before Awake).
	public static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		if (parent != null) go.SetActive(true);
		return go;
	}

	public static T Make<T>(string name, Transform parent = null, params Type[] more) where T : Component
	{
		GameObject go = Make(name, parent, more);
		return go.AddComponent<T>();
	}

	// Names of the children made for an array field: m_img -> m_img0, m_img1, ...
	public static string ElementName(string field, int i) { return field + i; }

	// Gives every empty serialized field of c a blank object: a child named after the field, holding the field's
	// component. Arrays get the length given for their field (else none, as Unity's empty arrays), each element a
	// child named field+index with `children` blank children of its own (for switches that show one child of many).
	// Fields of the game's own component types take the known component of that type, else stay for the builder.
	public static T Fill<T>(T c, params (string field, int length, int children)[] arrays) where T : Component
	{
		foreach (FieldInfo f in SerializedFields(c.GetType()))
		{
			Type type = f.FieldType;
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				Array old = (Array)f.GetValue(c);
				if (!IsObject(element) || !IsEngineType(element) || (old != null && old.Length > 0)) continue;
				(string field, int length, int children) spec = Array.Find(arrays, a => a.field == f.Name);
				Array made = Array.CreateInstance(element, spec.length);
				for (int i = 0; i < spec.length; i++)
				{
					object item = Blank(ElementName(f.Name, i), c.transform, element);
					Transform t = (item as GameObject)?.transform ?? ((Component)item).transform;
					for (int k = 0; k < spec.children; k++) Make(ElementName("m_choice", k), t);
					made.SetValue(item, i);
				}
				f.SetValue(c, made);
			}
			else if (IsObject(type) && (UnityEngine.Object)f.GetValue(c) == null)
			{
				Component known;
				if (s_known.TryGetValue(type, out known)) f.SetValue(c, known);
				else if (IsEngineType(type)) f.SetValue(c, Blank(f.Name, c.transform, type));
			}
		}
		return c;
	}

	// Sets a serialized field (private ones too) the builder names, as the scene file would
	public static void Set(Component c, string field, object value)
	{
		foreach (FieldInfo f in SerializedFields(c.GetType()))
			if (f.Name == field) { f.SetValue(c, value); return; }
		throw new MissingFieldException(c.GetType().Name, field);
	}

	public static object Get(Component c, string field)
	{
		foreach (FieldInfo f in SerializedFields(c.GetType()))
			if (f.Name == field) return f.GetValue(c);
		throw new MissingFieldException(c.GetType().Name, field);
	}

	static object Blank(string name, Transform parent, Type type)
	{
		if (type == typeof(GameObject)) return Make(name, parent);
		GameObject go = Make(name, parent);
		if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
		return go.AddComponent(type);
	}

	static bool IsObject(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

	static bool IsEngineType(Type t) { return t.Assembly == typeof(GameObject).Assembly; }

	// Unity serializes public fields and [SerializeField] private ones, of the script's classes (not the engine's)
	static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		for (Type t = type; t != null && !IsEngineType(t); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
					yield return f;
	}
}
