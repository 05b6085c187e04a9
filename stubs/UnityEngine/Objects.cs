// A stand-in for the Unity engine: objects, components, transforms, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		/// <summary>
		/// Reference equality only, so unlike == a destroyed object does not equal null here,
		/// whereas Unity's Equals makes the same destroyed-is-null check as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// A deep copy of the object tree, each component copied field by field; references into the
		/// copied tree point at the copy. Awake and OnEnable run once the whole copy exists.
		public static Object Instantiate(Object original)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(root, null, map);
			copy.name = root.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component) ((Component)pair.Value).CopyFrom((Component)pair.Key, map);
			copy.Activated();
			return original is GameObject ? copy : map[original];
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, parent == null);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.Attach(c.GetType(), false);
			go.transform.SetParentLocal(parent);
			foreach (Transform child in source.transform) Clone(child.gameObject, go.transform, map);
			return go;
		}

		/// Takes effect at the end of the frame; a GameObject takes its children with it.
		public static void Destroy(Object o) { if (!ReferenceEquals(o, null)) Engine.doomed.Add(o); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform), false);
			if (inScene) Engine.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Activated(); else Engine.StopInactiveCoroutines();
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}
		/// Awake (once) and OnEnable for each behaviour that has just become active, children too.
		internal void Activated()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) Engine.Wake(c as MonoBehaviour);
			foreach (Transform child in transform) child.gameObject.Activated();
		}

		internal Component Attach(Type type, bool wake)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (wake && activeInHierarchy) Engine.Wake(c as MonoBehaviour);
			return c;
		}
		public Component AddComponent(Type type) { return Attach(type, true); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName);
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.AllObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }

		/// Field by field from the original; references into the copied tree go to the copy.
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			// Copies every instance field below Component, private and non-serialized ones too,
			// whereas Unity's Instantiate carries over only serialized fields.
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType == typeof(MonoBehaviour)) continue;
					object v = f.GetValue(source);
					Object mapped;
					if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
					else if (v is Material) v = new Material((Material)v);
					f.SetValue(this, v);
				}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		/// Keeps the world position and rotation.
		public void SetParent(Transform p)
		{
			// Unity's SetParent, keeping the world position, also changes localScale so the world
			// scale stays; here localScale is left as it is.
			Vector3 pos = position;
			Quaternion rot = rotation;
			SetParentLocal(p);
			position = pos;
			rotation = rot;
		}
		internal void SetParentLocal(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			_parent = p;
			if (p != null) p.children.Add(this);
			else if (!destroyed && !Engine.assets.Contains(gameObject)) Engine.roots.Add(gameObject);
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>
		/// Private here, while Unity's lossyScale is public.
		/// </summary>
		Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition) + _parent.position; }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, l = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		internal Vector3 scale { get { return lossyScale; } }

		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 v) { position = position + rotation * v; }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position, Vector3.up); }
		public void LookAt(Transform target) { LookAt(target.position); }

		/// "a/b" finds a child a, then its child b; inactive children too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			var t = (Transform)source;
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal double resumeAt;
		internal long stamp, frame;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		/// Host call: what Load(path) returns. A GameObject given here leaves the scene, like an asset.
		public static void Add(string path, Object prefab)
		{
			prefabs[path] = prefab;
			var go = prefab as GameObject;
			if (go != null) { Engine.roots.Remove(go); Engine.assets.Add(go); }
		}
		public static Object Load(string path)
		{
			Object o;
			return prefabs.TryGetValue(path, out o) ? o : null;
		}
	}
}
