// A stand-in for the Unity engine: time, screen, prefs, levels, listener, log and input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Unity measures time by the clock; here it is the frame count times a fixed 0.02 s, and
		/// deltaTime never varies.
		/// </summary>
		public static float time { get { return (float)(Engine.frameCount * 0.02); } }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		/// <summary>
		/// Unlike Unity's wall-clock value, which ignores time scale, this simply equals time.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	/// In memory; a missing key reads 0 or "".
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T empty) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : empty; }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static object pending;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		/// Host call: the last address given to OpenURL.
		public static string openedURL { get; private set; }

		internal static void Reset()
		{
			levels.Clear();
			pending = null;
			loadedLevel = -1;
			loadedLevelName = "";
			openedURL = null;
		}
		/// Host call: a level in build order (index 0, 1, ...).
		public static void AddLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void LoadLevel(string name) { pending = name; }
		public static void LoadLevel(int index) { pending = index; }
		public static void OpenURL(string url) { openedURL = url; }

		/// At the frame's end: every object goes, the level's build runs if it was added, then OnLevelWasLoaded.
		internal static void LoadPending()
		{
			if (pending == null) return;
			object level = pending;
			pending = null;
			Engine.DestroyAll();
			int index = level is int ? (int)level : levels.FindIndex(l => l.Key == (string)level);
			loadedLevel = index;
			loadedLevelName = level is string ? (string)level : index < levels.Count ? levels[index].Key : "";
			if (index >= 0 && index < levels.Count) levels[index].Value();
			Engine.Send(false, "OnLevelWasLoaded", index);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing, where Unity draws the sphere in the Scene view.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public enum KeyCode { None, Space, A, D, F, H, J, K, S, U, W, LeftArrow, RightArrow, UpArrow, DownArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, long> down = new Dictionary<KeyCode, long>();
		static Touch[] current = new Touch[0];
		internal static Vector2? click;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return current; } }
		public static int touchCount { get { return current.Length; } }

		internal static void Reset() { down.Clear(); current = new Touch[0]; click = null; mousePosition = Vector3.zero; }
		internal static void EndFrame() { click = null; }

		/// Host calls: a key held or let go, the touches now, the mouse, and one click for the next OnGUI pass.
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (!isDown) down.Remove(key);
			else if (!down.ContainsKey(key)) down[key] = Engine.frameCount + 1;
		}
		public static void SetTouches(params Touch[] touches) { current = touches; }
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void Click(Vector2 screenPoint) { click = screenPoint; }

		public static bool GetKey(KeyCode key) { return down.ContainsKey(key); }
		public static bool GetKeyDown(KeyCode key) { long f; return down.TryGetValue(key, out f) && f == Engine.frameCount; }
		public static bool GetButton(string name) { return name == "Jump" && GetKey(KeyCode.Space); }
		/// <summary>
		/// Unlike Unity, which smooths keyboard axes and throws for an axis name it does not know,
		/// this returns only -1, 0 or 1 and gives 0 for any other name.
		/// </summary>
		public static float GetAxis(string name)
		{
			if (name == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
			if (name == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
			return 0;
		}
		static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }
	}
}
