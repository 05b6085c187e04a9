// A stand-in for the Unity engine: plain physics. Colliders are world boxes and spheres, rotation
// ignored; no solver beyond pushing a mover out of what it overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		/// A box (min, max), or a sphere when radius >= 0.
		internal virtual void Shape(out Vector3 min, out Vector3 max, out float radius) { min = max = transform.position; radius = 0; }
		internal Vector3 Center { get { Vector3 a, b; float r; Shape(out a, out b, out r); return (a + b) / 2; } }

		/// Distance from p to the shape (0 inside), and the nearest point.
		internal float Distance(Vector3 p, out Vector3 nearest)
		{
			Vector3 min, max; float r;
			Shape(out min, out max, out r);
			if (r >= 0)
			{
				Vector3 c = (min + max) / 2, d = p - c;
				nearest = d.magnitude <= r ? p : c + d.normalized * r;
				return Math.Max(0, d.magnitude - r);
			}
			nearest = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
			return (p - nearest).magnitude;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void Shape(out Vector3 min, out Vector3 max, out float r)
		{
			Vector3 s = transform.scale;
			r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			min = max = transform.position + Vector3.Scale(s, center);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Shape(out Vector3 min, out Vector3 max, out float r)
		{
			Vector3 s = transform.scale, c = transform.position + Vector3.Scale(s, center), h = Vector3.Scale(s, size) / 2;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h; max = c + h; r = -1;
		}
	}

	public struct ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// A box of 2 radius by height; Move pushes it out of non-trigger colliders the shortest way.
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public bool isGrounded { get; private set; }
		internal override void Shape(out Vector3 min, out Vector3 max, out float r)
		{
			Vector3 c = transform.position + center, h = new Vector3(radius, Math.Max(height / 2, radius), radius);
			min = c - h; max = c + h; r = -1;
		}
		/// <summary>
		/// Returns nothing, where Unity's Move returns CollisionFlags; no slope limit or step
		/// offset takes part, and isGrounded is true only when the whole push out has an upward
		/// part.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			var touched = new List<Collider>();
			isGrounded = Physics.PushOut(this, touched).y > 0;
			foreach (Collider c in touched)
				foreach (Component b in gameObject.components.ToArray())
					if (b is MonoBehaviour && ((MonoBehaviour)b).enabled) Engine.Call(b, "OnControllerColliderHit", new ControllerColliderHit { collider = c });
		}
		/// <summary>
		/// Returns nothing, where Unity's SimpleMove returns whether the controller is grounded.
		/// </summary>
		public void SimpleMove(Vector3 speed) { Move((new Vector3(speed.x, 0, speed.z) + Physics.gravity) * Time.deltaTime); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		/// <summary>
		/// The position is ignored, so no torque comes of it, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> All()
		{
			var all = new List<Collider>();
			foreach (GameObject go in Engine.AllObjects())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).live) all.Add((Collider)c);
			return all;
		}

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		/// The nearest enabled collider on the ray; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized, near;
			foreach (Collider c in All())
			{
				if (c.Distance(origin, out near) <= 0) continue;
				float t = Enter(c, origin, d);
				if (t >= 0 && t < hit.distance) hit = new RaycastHit { collider = c, distance = t, point = origin + d * t };
			}
			return hit.collider != null;
		}
		static float Enter(Collider c, Vector3 o, Vector3 d)
		{
			Vector3 min, max; float r;
			c.Shape(out min, out max, out r);
			if (r >= 0)
			{
				Vector3 m = o - min;
				float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - r * r, disc = b * b - q;
				return disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
			}
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < min[i] || o[i] > max[i]) return -1; continue; }
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax ? tmin : -1;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			Vector3 near;
			return All().FindAll(c => c.Distance(position, out near) <= radius).ToArray();
		}

		static bool Overlap(Collider a, Collider b, out Vector3 push)
		{
			push = Vector3.zero;
			Vector3 amin, amax, bmin, bmax, near; float ar, br;
			a.Shape(out amin, out amax, out ar);
			b.Shape(out bmin, out bmax, out br);
			if (br >= 0 || ar >= 0)
			{
				Collider box = br >= 0 ? a : b, sphere = br >= 0 ? b : a;
				Vector3 c = sphere.Center;
				float r = Math.Max(br, ar);
				if (ar >= 0 && br >= 0) { Vector3 d = a.Center - b.Center; push = d.normalized * (ar + br - d.magnitude); return d.magnitude < ar + br; }
				float dist = box.Distance(c, out near);
				if (dist >= r) return false;
				Vector3 dir = dist > 0 ? (c - near).normalized : Vector3.up;
				push = dir * (r - dist) * (box == a ? -1 : 1);
				return true;
			}
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float up = bmax[i] - amin[i], down = amax[i] - bmin[i];
				if (up <= 0 || down <= 0) return false;
				Vector3 p = Vector3.zero;
				p[i] = up < down ? up : -down;
				if (Math.Min(up, down) < best) { best = Math.Min(up, down); push = p; }
			}
			return true;
		}

		/// Pushes the mover out of the non-trigger colliders it overlaps; returns the whole push.
		internal static Vector3 PushOut(Collider mover, List<Collider> touched)
		{
			Vector3 total = Vector3.zero, push;
			foreach (Collider c in All())
			{
				if (c == mover || c.isTrigger || c.gameObject == mover.gameObject || ignored.Contains((mover, c))) continue;
				if (!Overlap(mover, c, out push)) continue;
				mover.transform.position = mover.transform.position + push;
				total = total + push;
				touched.Add(c);
			}
			return total;
		}

		/// Rigidbodies fall and move; then OnTriggerEnter for each pair that has just begun to overlap.
		internal static void Step()
		{
			// Gravity acts on every rigidbody here, as there is no useGravity or isKinematic to
			// turn it off, and this step sends only OnTriggerEnter, never OnTriggerStay,
			// OnTriggerExit or OnCollisionEnter as Unity does.
			foreach (GameObject go in Engine.AllObjects())
			{
				Rigidbody body = go.rigidbody;
				if (body == null || !go.activeInHierarchy) continue;
				body.velocity = body.velocity + gravity * Time.fixedDeltaTime;
				go.transform.position = go.transform.position + body.velocity * Time.fixedDeltaTime;
				Collider own = go.collider;
				if (own == null || !own.live || own.isTrigger) continue;
				Vector3 push = PushOut(own, new List<Collider>());
				if (push != Vector3.zero)
				{
					Vector3 n = push.normalized;
					float into = Vector3.Dot(body.velocity, n);
					if (into < 0) body.velocity = body.velocity - n * into;
				}
			}
			List<Collider> all = All();
			var now = new HashSet<(Collider, Collider)>();
			Vector3 p;
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !Moves(a) && !Moves(b) || !Overlap(a, b, out p)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					foreach (Component c in a.gameObject.components.ToArray()) if (c is MonoBehaviour) Engine.Call(c, "OnTriggerEnter", b);
					foreach (Component c in b.gameObject.components.ToArray()) if (c is MonoBehaviour) Engine.Call(c, "OnTriggerEnter", a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
		static bool Moves(Collider c) { return c.gameObject.rigidbody != null || c.gameObject.GetComponent<CharacterController>() != null; }
	}
}
