// A stand-in for the Unity engine: the host's part, which runs frames, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly HashSet<GameObject> assets = new HashSet<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static long frameCount, stamp;

		/// Host call: an empty world at time 0 with every setting at its start.
		public static void Reset()
		{
			roots.Clear();
			assets.Clear();
			doomed.Clear();
			coroutines.Clear();
			frameCount = 0;
			Resources.prefabs.Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Application.Reset();
			Screen.SetResolution(800, 600, false);
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Random.seed = 0;
			Physics.ignored.Clear();
			Physics.touching.Clear();
			GUI.drawn.Clear();
		}

		/// Host call: frames until that much time has passed.
		public static void Run(float seconds)
		{
			for (long n = (long)Math.Round(seconds / 0.02); n > 0; n--) Frame();
		}

		/// Host call: one frame of 0.02 s.
		public static void Frame()
		{
			frameCount++;
			foreach (MonoBehaviour b in Behaviours(false))
				if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					object r = Call(b, "Start");
					if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
				}
			// FixedUpdate is sent exactly once per frame here, unlike Unity, which runs it zero or
			// more times a frame as elapsed time requires.
			Send(true, "FixedUpdate");
			Physics.Step();
			Resume(typeof(WaitForFixedUpdate));
			Send(true, "Update");
			Resume(null);
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
					{
						if (c is Animation) ((Animation)c).Advance(Time.deltaTime);
						if (c is AudioSource) ((AudioSource)c).Advance();
					}
			GUI.Begin();
			Send(true, "OnGUI");
			GUI.End();
			Resume(typeof(WaitForEndOfFrame));
			foreach (Object o in doomed.ToArray()) Remove(o);
			doomed.Clear();
			Application.LoadPending();
			Input.EndFrame();
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			var all = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) Collect(go, all);
			return all;
		}
		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform) Collect(child.gameObject, all);
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool startedOnly)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour && (!startedOnly || ((MonoBehaviour)c).started)) list.Add((MonoBehaviour)c);
			return list;
		}

		/// Sends a message to each enabled behaviour of an active object (with startedOnly, only
		/// those whose Start has run).
		internal static void Send(bool startedOnly, string message, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours(startedOnly))
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, args);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b == null || !b.enabled) return;
			// A disabled behaviour gets no Awake here, unlike Unity, which calls Awake on a
			// disabled script of an active object.
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			Call(b, "OnEnable");
		}

		/// Calls a method by name, public or not; nothing when the type has none.
		internal static object Call(Component c, string name, params object[] args)
		{
			string key = c.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length == args.Length) { m = candidate; break; }
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("No component type " + name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); return; }
			co.waiting = co.routine.Current;
			co.stamp = stamp;
			co.frame = frameCount;
			if (co.waiting is WaitForSeconds) co.resumeAt = frameCount * 0.02 + ((WaitForSeconds)co.waiting).seconds - 1e-6;
		}

		/// Goes on with the coroutines that wait on this kind (null: null, WaitForSeconds or a Coroutine).
		static void Resume(Type kind)
		{
			long now = ++stamp;
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.stamp >= now) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				object w = co.waiting;
				bool go = kind != null ? kind.IsInstanceOfType(w)
					: co.frame < frameCount && (w == null || (w is WaitForSeconds && frameCount * 0.02 >= co.resumeAt) || (w is Coroutine && ((Coroutine)w).done));
				if (go) Step(co);
			}
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); }
		}

		static void Remove(Object o)
		{
			// Removal calls no OnDisable or OnDestroy here, unlike Unity, which sends OnDestroy to
			// a destroyed object's scripts.
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go == null)
			{
				var c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform) Remove(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner.gameObject == null) { co.done = true; coroutines.Remove(co); }
		}

		internal static void DestroyAll()
		{
			foreach (GameObject go in roots.ToArray()) Remove(go);
		}
	}
}
