// Unity's part in the tests: makes the objects a scene would hold, gives input and runs frames.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
	protected Scene() { Engine.Reset(); }

	/// An object with these components, at the origin of parent when one is given.
	public static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent.transform; go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity; }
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

	/// The object at "a/b/c" under root, made with these components, and its parents where missing.
	public static GameObject Path(GameObject root, string path, params Type[] components)
	{
		foreach (string part in path.Split('/'))
		{
			Transform t = root.transform.Find(part);
			root = t != null ? t.gameObject : Make(part, root);
		}
		foreach (Type t in components) root.AddComponent(t);
		return root;
	}

	/// What a stage holds: floor, camera, info, slash, the game controller and the player at (0, 1, 0).
	public static GameState World()
	{
		player.health = 100;
		Tagged("info", typeof(UnityEngine.UI.Text), typeof(info));
		Tagged("MainCamera", typeof(Camera)).transform.position = new Vector3(0, 1, -10);
		Tagged("slash", typeof(AudioSource)).audio.clip = Clip(1);
		GameObject floor = Tagged("stage", typeof(BoxCollider));
		((BoxCollider)floor.collider).size = new Vector3(1000, 1, 1000);
		floor.transform.position = new Vector3(0, -0.5f, 0);
		var game = (GameState)Tagged("GameController", typeof(GameState)).GetComponent(typeof(GameState));
		var p = Sleeping<player>("Player", typeof(CharacterController), typeof(AudioSource));
		p.tag = "Player";
		p.transform.position = new Vector3(0, 1, 0);
		p.audio.clip = Clip(100);
		Path(p.gameObject, "Weapon/m4a1/DigitalPanel/Health", typeof(TextMesh));
		Path(p.gameObject, "Weapon/m4a1/DigitalPanel/Degree", typeof(TextMesh));
		Path(p.gameObject, "UI/Canvas/Inventory/Skull/nosToKill", typeof(UnityEngine.UI.Text));
		Make("lightFX", Path(p.gameObject, "Camera/Cut", typeof(Renderer), typeof(flash)), typeof(Light));
		Make("SoundHurt", p.gameObject, typeof(AudioSource)).audio.clip = Clip(1);
		p.gameObject.SetActive(true);
		return game;
	}
	public static player Player() { return (player)GameObject.FindWithTag("Player").GetComponent(typeof(player)); }

	public static zombie Zombie(Vector3 at, float infect)
	{
		var z = Sleeping<zombie>("zombie", typeof(Animation), typeof(CharacterController), typeof(AudioSource));
		z.tag = "zombie";
		z.transform.position = at;
		z.infect = infect;
		Make("zombie", z.gameObject, typeof(Renderer));
		z.gameObject.SetActive(true);
		return z;
	}

	/// A tagged prefab that Resources.Load(path) returns; its copies carry the tag, so a test finds them.
	public static GameObject Prefab(string path, string tag, params Type[] components)
	{
		GameObject go = Tagged(tag, components);
		go.name = path;
		Resources.Add(path, go);
		return go;
	}

	public static GameObject Tagged(string tag, params Type[] components)
	{
		GameObject go = Make(tag, components);
		go.tag = tag;
		return go;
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
