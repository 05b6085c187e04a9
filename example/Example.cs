// The start: does Unity's part for the menus and no more. It adds the levels splash, main, loading and
// intro, each building the objects that its scripts need (blank placeholder textures and sounds), loads
// splash, runs frames, clicks main's Start button where main draws it, and prints each level as it
// loads and the intro's text once its first line is typed.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	public static void Main() { Play(Console.WriteLine); }

	public static void Play(Action<string> print)
	{
		Engine.Reset();
		main menu = null;
		drama intro = null;
		Application.AddLevel("splash", () => new GameObject("splash").AddComponent<splash>());
		Application.AddLevel("main", () =>
		{
			menu = new GameObject("main").AddComponent<main>();
			menu.texButtStart = new Texture();
		});
		Application.AddLevel("loading", () => new GameObject("loading").AddComponent<loading>());
		Application.AddLevel("intro", () =>
		{
			var satellite = new GameObject("satellite");
			satellite.tag = "satellite";
			new GameObject("year").AddComponent<TextMesh>().transform.parent = satellite.transform;
			var go = new GameObject("drama");
			go.SetActive(false);
			go.AddComponent<AudioSource>().clip = AudioClip.Create("typing", 10 * 44100, 1, 44100, false);
			intro = go.AddComponent<drama>();
			intro.txt = go.AddComponent<Text>();
			go.SetActive(true);
		});
		Application.LoadLevel("splash");
		string level = null;
		for (int frame = 0; frame < 5000; frame++)
		{
			Engine.Frame();
			if (Application.loadedLevelName != level) print("level: " + (level = Application.loadedLevelName));
			GUI.Drawing start = GUI.drawn.Find(d => level == "main" && d.texture == menu.texButtStart);
			if (start != null) Input.Click(new Vector2(start.rect.center.x, Screen.height - start.rect.center.y));
			if (level == "intro" && intro.txt.text != "" && !intro.audio.isPlaying)
			{
				print("intro: " + intro.txt.text);
				return;
			}
		}
	}
}
