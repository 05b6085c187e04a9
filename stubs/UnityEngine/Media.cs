// A stand-in for the Unity engine: renderers, camera, legacy Animation, Animator, sound and the GUI.
// Nothing is painted or heard; each keeps the state that the scripts read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader of that name, even for a name no shader has, whereas Unity
		/// returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class GUIStyle { }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
		public Material(Material source) : this(source.shader)
		{
			mainTexture = source.mainTexture;
			foreach (var c in source.colors) colors[c.Key] = c.Value;
			foreach (var o in source.offsets) offsets[o.Key] = o.Value;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; offsets.TryGetValue(name, out v); return v; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Unity's renderer.material gives a copy made for this renderer on first read; here it is
		/// a plain field, so whatever is assigned to it is shared as it is.
		/// </summary>
		public Material material = new Material((Shader)null);
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		/// Host call.
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class TextMesh : Component { public string text = ""; }
	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// Perspective from the camera's transform: origin bottom-left, z the distance in front.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + l.x / z * f, Screen.height / 2f + l.y / z * f, l.z);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationState
	{
		public string name;
		public float time, speed = 1, length = 1;
		public bool enabled;
		public WrapMode wrapMode;
	}

	/// Legacy animation: states are made on first use; time grows by deltaTime × speed.
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { foreach (var s in states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }
		/// Plays that state and stops the others; a state keeps its time until it is rewound.
		public void CrossFade(string name)
		{
			if (name == null) return;
			AnimationState play = this[name];
			// The switch is instant here, whereas Unity fades the named state in and the others
			// out over a short time.
			foreach (var s in states.Values) s.enabled = s == play;
		}
		public void Play(string name) { CrossFade(name); }
		public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (var s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && s.time >= s.length - 1e-4f) { s.enabled = false; s.time = 0; }
			}
		}
		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			var a = (Animation)source;
			enabled = a.enabled;
			wrapMode = a.wrapMode;
			foreach (var s in a.states.Values)
				states[s.name] = new AnimationState { name = s.name, time = s.time, speed = s.speed, length = s.length, enabled = s.enabled, wrapMode = s.wrapMode };
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		string state = "";
		public void SetTrigger(string name) { state = name; }
		/// <summary>
		/// Does nothing here, whereas Unity clears a trigger that is set and not yet used.
		/// </summary>
		public void ResetTrigger(string name) { }
		/// <summary>
		/// The layer is ignored, and the state is the last trigger name at once, whereas Unity
		/// moves through the controller's states and transitions.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// Plays until its clip's length has passed; with no clip nothing plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		double endsAt = -1;
		public bool isPlaying { get { return endsAt >= 0; } }
		public void Play() { endsAt = clip == null ? -1 : Time.time + clip.length; }
		public void Stop() { endsAt = -1; }
		internal void Advance() { if (endsAt >= 0 && Time.time >= endsAt - 1e-6) endsAt = -1; }
	}

	public static class GUI
	{
		public sealed class Drawing
		{
			public Rect rect;
			public Texture texture;
			public string text;
		}
		/// Host call: what the last OnGUI pass drew, in order.
		public static readonly List<Drawing> drawn = new List<Drawing>();
		public static int depth;

		internal static void Begin() { drawn.Clear(); }
		internal static void End() { Input.click = null; }
		static void Draw(Rect rect, Texture texture, string text) { drawn.Add(new Drawing { rect = rect, texture = texture, text = text }); }

		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { Draw(rect, image, null); }
		public static void Label(Rect rect, string text, GUIStyle style) { Draw(rect, null, text); }
		public static bool Button(Rect rect, Texture image, GUIStyle style) { return Press(rect, image, null); }
		public static bool Button(Rect rect, string text, GUIStyle style) { return Press(rect, null, text); }
		/// True when the pending click lies in the rect (GUI y counts from the top); the click is used up.
		static bool Press(Rect rect, Texture image, string text)
		{
			Draw(rect, image, text);
			if (Input.click == null) return false;
			Vector2 c = Input.click.Value;
			if (!rect.Contains(new Vector2(c.x, Screen.height - c.y))) return false;
			Input.click = null;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}
	public class Toggle : Behaviour { public bool isOn = true; }
}
