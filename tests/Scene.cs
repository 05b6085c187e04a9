// Unity's part in the tests: makes the objects a scene would hold, gives input and runs frames.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
	protected Scene() { Engine.Reset(); }

	/// An object with these components, under parent when one is given.
	public static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	public static GameObject Make(string name, params Type[] components) { return Make(name, null, components); }

	/// Made inactive, so that the test can set fields before Awake; Wake() starts it.
	public static T Sleeping<T>(string name, params Type[] components) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in components) go.AddComponent(t);
		return (T)go.AddComponent(typeof(T));
	}

	public static GameObject Tagged(string tag, params Type[] components)
	{
		GameObject go = Make(tag, components);
		go.tag = tag;
		return go;
	}

	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
	public static object Get(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	public static AudioClip Clip(float seconds) { return AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false); }

	/// Clicks the middle of the n-th thing the last OnGUI pass drew, then runs two frames: the click's
	/// and one that draws what follows.
	public static void Press(int drawn)
	{
		Vector2 c = GUI.drawn[drawn].rect.center;
		Input.Click(new Vector2(c.x, Screen.height - c.y));
		Engine.Frame();
		Engine.Frame();
	}
	/// Clicks where the last OnGUI pass drew this texture.
	public static void Press(Texture texture) { Press(GUI.drawn.FindIndex(d => d.texture == texture)); }

	public static string Text(GameObject go) { return ((TextMesh)go.GetComponent(typeof(TextMesh))).text; }
	public static string Label(GameObject go) { return ((UnityEngine.UI.Text)go.GetComponent(typeof(UnityEngine.UI.Text))).text; }
}
