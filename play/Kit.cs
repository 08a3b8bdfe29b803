// The scene builder's tools: objects, components, buttons at screen spots, and Fill, which gives a
// component the child objects and blank assets that its public fields ask for (as a Unity scene file
// would hold them). References between scene parts are set by the scene code itself.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class Kit
{
	public const float HalfHeight = 10f, HalfWidth = HalfHeight * 16f / 9f;

	public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParentLocal(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// Adds a component with what Unity's serializer gives it: no null lists, arrays or strings.
	public static T Add<T>(GameObject g) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in Fields(c))
		{
			if (f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(string)) f.SetValue(c, "");
			else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && !f.FieldType.IsInterface) f.SetValue(c, Activator.CreateInstance(f.FieldType));
		}
		return c;
	}

	public static T Make<T>(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component, new()
	{
		return Add<T>(Obj(name, parent, x, y, z));
	}

	public static BoxCollider Box(GameObject g, float w, float h, bool trigger = false, string tag = null)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 1f);
		b.isTrigger = trigger;
		if (tag != null) g.tag = tag;
		return b;
	}

	// A button on the screen (a child of the camera) at grid cell col 0..11, row 0..7 from the lower left.
	public static GameObject Button(string name, Transform gui, int col, int row, string tag = "Button")
	{
		GameObject g = Obj(name, gui, ((col + 0.5f) / 12f * 2f - 1f) * HalfWidth, ((row + 0.5f) / 8f * 2f - 1f) * HalfHeight, 5f);
		Box(g, 2f, 2f, false, tag);
		return g;
	}

	public static GameObject Prefab(GameObject g) { return Engine.MakePrefab(g); }

	// Gives every public field of c that is still empty and that the engine provides (objects, Unity
	// components, sprites, clips, materials) a child object named after the field or a blank asset.
	// Arrays get the sizes named as "field:N".
	public static T Fill<T>(T c, params string[] arraySizes) where T : Component
	{
		foreach (FieldInfo f in Fields(c))
		{
			Type t = f.FieldType;
			if (t.IsArray)
			{
				int n = 0;
				foreach (string s in arraySizes) if (s.StartsWith(f.Name + ":")) n = int.Parse(s.Substring(f.Name.Length + 1));
				Array old = (Array)f.GetValue(c);
				if (n == 0 || (old != null && old.Length > 0) || !Provided(t.GetElementType())) continue;
				Array a = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++) a.SetValue(Part(t.GetElementType(), f.Name + i, c.transform), i);
				f.SetValue(c, a);
			}
			else if (Provided(t) && (f.GetValue(c) as UnityEngine.Object) == null) f.SetValue(c, Part(t, f.Name, c.transform));
		}
		return c;
	}

	static bool Provided(Type t) { return typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly && t != typeof(Transform); }

	static object Part(Type t, string name, Transform parent)
	{
		if (t == typeof(GameObject)) return Obj(name, parent);
		if (typeof(Component).IsAssignableFrom(t))
		{
			GameObject g = Obj(name, parent);
			MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t);
			return add.Invoke(g, null);
		}
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
		asset.name = name;
		return asset;
	}

	static FieldInfo[] Fields(Component c)
	{
		return Array.FindAll(c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public),
			f => f.DeclaringType.Assembly != typeof(GameObject).Assembly && f.GetCustomAttribute<HideInInspector>() == null);
	}
}
