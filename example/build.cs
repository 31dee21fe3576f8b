// Helpers the scene builders share: objects, children, components and blank sprites.
using System;
using UnityEngine;

public static class build
{
	/// <summary>A new object, under parent if given, at a local position.</summary>
	public static GameObject obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	/// <summary>An object with a component, the component returned for wiring.</summary>
	public static T with<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return obj(name, parent, x, y, z).AddComponent<T>();
	}
	/// <summary>An object with a SpriteRenderer holding a blank sprite of the same name.</summary>
	public static SpriteRenderer spr(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		SpriteRenderer r = with<SpriteRenderer>(name, parent, x, y, z);
		r.sprite = sprite(name);
		return r;
	}
	public static Sprite sprite(string name) { return Resources.Load<Sprite>(name); }
	public static Sprite[] sprites(string name, int count)
	{
		var a = new Sprite[count];
		for (int i = 0; i < count; i++) a[i] = sprite(name + i);
		return a;
	}
	/// <summary>Builds an object with make and marks it a prefab (an asset only Instantiate copies).</summary>
	public static GameObject prefab(string name, Action<GameObject> make = null)
	{
		var g = new GameObject(name);
		make?.Invoke(g);
		return Engine.Prefab(g);
	}
	/// <summary>A camera tagged MainCamera.</summary>
	public static Camera camera(string name, float x = 0, float y = 0, float z = -10)
	{
		Camera c = with<Camera>(name, null, x, y, z);
		c.tag = "MainCamera";
		return c;
	}
}
