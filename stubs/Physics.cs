// Stand-in of the Unity engine (not the engine): colliders, bodies and queries, plain and small.
// Shapes are axis-aligned boxes (a rotated box or capsule takes the box around it) and spheres/circles.
// Each physics step: Rigidbody2D velocities move their bodies, then the trigger pass sends
// OnTriggerEnter(2D) when a pair with a trigger starts overlapping and OnTriggerStay(2D) while it stays.
// CharacterController.Move sweeps its box along y, x, z against the solid 3D colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode2D { Force, Impulse }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public float radius = 0.5f, height = 2; public int direction = 1; }
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2, skinWidth = 0.08f;
		public CollisionFlags collisionFlags { get; internal set; }
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
			return collisionFlags = Physics.move(this, motion);
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 offset;
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		bool sleeping;
		public bool IsSleeping() { return sleeping; }
		public void WakeUp() { sleeping = false; }
	}
	/// <summary>Moves by velocity each physics step; gravity (-9.81 * gravityScale) and forces only when not kinematic.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1, mass = 1;
		public bool isKinematic;
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
		{
			if (isKinematic) return;
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		const float eps = 1e-4f;

		/// <summary>A collider's world shape: a box (center c, half extents e) or, if round, a sphere (c, r).</summary>
		struct Shape
		{
			public bool round;
			public Vector3 c, e;
			public float r;
			public Vector3 min { get { return c - e; } }
			public Vector3 max { get { return c + e; } }
		}

		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

		/// <summary>Called by Engine.Reset: hooks the physics step into the frame and forgets the contacts.</summary>
		internal static void reset()
		{
			touching.Clear();
			Engine.physicsstep = step;
		}

		static void step()
		{
			foreach (Rigidbody2D b in live<Rigidbody2D>())
			{
				if (!b.isKinematic) b.velocity += new Vector2(0, -9.81f * b.gravityScale * Time.fixedDeltaTime);
				b.transform.position += (Vector3)(b.velocity * Time.fixedDeltaTime);
				if (b.angularVelocity != 0) b.transform.Rotate(0, 0, b.angularVelocity * Time.fixedDeltaTime, Space.World);
			}
			var now = new HashSet<(Component, Component)>();
			var sends = new List<(Component a, Component b, bool enter, bool flat)>();
			pairs(live<Collider2D>().Where(c => c.enabled).Select(c => ((Component)c, c.isTrigger, shape(c))).ToList(), true, now, sends);
			pairs(live<Collider>().Where(c => c.enabled).Select(c => ((Component)c, c.isTrigger, shape(c))).ToList(), false, now, sends);
			touching = now;
			foreach (var (a, b, enter, flat) in sends)
			{
				if (enter) Engine.log("trigger " + a.name + " " + b.name);
				string msg = (enter ? "OnTriggerEnter" : "OnTriggerStay") + (flat ? "2D" : "");
				Engine.SendToObject(a.gameObject, msg, b);
				Engine.SendToObject(b.gameObject, msg, a);
			}
		}
		static void pairs(List<(Component c, bool trigger, Shape s)> all, bool flat, HashSet<(Component, Component)> now, List<(Component, Component, bool, bool)> sends)
		{
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					var (a, b) = (all[i], all[j]);
					if (!a.trigger && !b.trigger || !overlap(a.s, b.s, flat)) continue;
					// Colliders of one object, or of an object and its children, are one body: no contact.
					if (a.c.transform.IsChildOf(b.c.transform) || b.c.transform.IsChildOf(a.c.transform)) continue;
					now.Add((a.c, b.c));
					sends.Add((a.c, b.c, !touching.Contains((a.c, b.c)) && !touching.Contains((b.c, a.c)), flat));
				}
		}

		/// <summary>Components of type T on live active objects, prefabs left out.</summary>
		static List<T> live<T>() where T : Component
		{
			return Engine.live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList();
		}

		static Vector3 abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		/// <summary>The axis-aligned box around a box of half extents e turned by the transform's rotation.</summary>
		static Shape box(Transform t, Vector3 c, Vector3 e, bool turn = true)
		{
			if (turn)
			{
				Quaternion q = t.rotation;
				Vector3 ax = abs(q * new Vector3(e.x, 0, 0)), ay = abs(q * new Vector3(0, e.y, 0)), az = abs(q * new Vector3(0, 0, e.z));
				e = ax + ay + az;
			}
			return new Shape { c = c, e = e };
		}
		static Shape ball(Vector3 c, float r) { return new Shape { round = true, c = c, r = r, e = new Vector3(r, r, r) }; }

		static Shape shape(Collider2D col)
		{
			Transform t = col.transform;
			Vector3 s = abs(t.lossyScale), c = t.TransformPoint(col.offset);
			if (col is CircleCollider2D cc) return ball(c, cc.radius * Math.Max(s.x, s.y));
			Vector2 size = col is BoxCollider2D b ? b.size : Vector2.one;
			return box(t, c, new Vector3(size.x * s.x, size.y * s.y, 0) / 2);
		}
		static Shape shape(Collider col)
		{
			Transform t = col.transform;
			Vector3 s = abs(t.lossyScale);
			if (col is SphereCollider sc) return ball(t.TransformPoint(col.center), sc.radius * Math.Max(s.x, Math.Max(s.y, s.z)));
			if (col is BoxCollider bc) return box(t, t.TransformPoint(col.center), Vector3.Scale(bc.size, s) / 2);
			if (col is CapsuleCollider cap)
			{
				int d = cap.direction;
				float r = cap.radius * Math.Max(s[(d + 1) % 3], s[(d + 2) % 3]);
				Vector3 e = new Vector3(r, r, r);
				e[d] = Math.Max(r, cap.height * s[d] / 2);
				return box(t, t.TransformPoint(col.center), e);
			}
			if (col is CharacterController ch)
			{
				// Always upright, as the engine keeps it.
				float r = ch.radius * Math.Max(s.x, s.z);
				return box(t, t.position + Vector3.Scale(col.center, t.lossyScale), new Vector3(r, Math.Max(r, ch.height * s.y / 2), r), false);
			}
			return box(t, t.TransformPoint(col.center), Vector3.zero);
		}

		static bool overlap(Shape a, Shape b, bool flat)
		{
			int n = flat ? 2 : 3;
			if (a.round && b.round)
			{
				Vector3 d = a.c - b.c;
				if (flat) d.z = 0;
				return d.sqrMagnitude < (a.r + b.r) * (a.r + b.r);
			}
			if (a.round || b.round)
			{
				Shape sp = a.round ? a : b, bx = a.round ? b : a;
				float d2 = 0;
				for (int i = 0; i < n; i++)
				{
					float p = Math.Max(bx.min[i], Math.Min(sp.c[i], bx.max[i])) - sp.c[i];
					d2 += p * p;
				}
				return d2 < sp.r * sp.r;
			}
			for (int i = 0; i < n; i++)
				if (Math.Abs(a.c[i] - b.c[i]) >= a.e[i] + b.e[i]) return false;
			return true;
		}

		/// <summary>Live, enabled 3D colliders on the layers of the mask.</summary>
		static IEnumerable<Collider> masked(int layerMask)
		{
			return live<Collider>().Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0);
		}

		// Sweeps the controller's box along y, then x, then z, stopping at the near face of each solid
		// collider in the way (solids it already overlaps are let go, so it can get out).
		internal static CollisionFlags move(CharacterController cc, Vector3 motion)
		{
			var solids = live<Collider>().Where(c => c.enabled && !c.isTrigger && !c.transform.IsChildOf(cc.transform)).Select(shape).ToList();
			Shape me = shape(cc);
			Vector3 lo = me.min, hi = me.max, moved = Vector3.zero;
			CollisionFlags flags = CollisionFlags.None;
			foreach (int ax in new[] { 1, 0, 2 })
			{
				float m = motion[ax];
				if (m == 0) continue;
				bool hit = false;
				foreach (Shape s in solids)
				{
					if (!across(lo, hi, s, ax)) continue;
					if (m > 0 && s.min[ax] >= hi[ax] - eps && s.min[ax] - hi[ax] <= m) { m = Math.Max(0, s.min[ax] - hi[ax]); hit = true; }
					if (m < 0 && s.max[ax] <= lo[ax] + eps && s.max[ax] - lo[ax] >= m) { m = Math.Min(0, s.max[ax] - lo[ax]); hit = true; }
				}
				lo[ax] += m; hi[ax] += m; moved[ax] = m;
				if (hit) flags |= ax != 1 ? CollisionFlags.Sides : motion.y > 0 ? CollisionFlags.Above : CollisionFlags.Below;
			}
			// Resting within skinWidth of a floor while pushing down counts as standing on it.
			if (motion.y < 0 && solids.Any(s => across(lo, hi, s, 1) && s.max.y <= lo.y + eps && s.max.y >= lo.y - cc.skinWidth))
				flags |= CollisionFlags.Below;
			cc.transform.position += moved;
			return flags;
		}
		/// <summary>Whether the box lo-hi and the solid overlap on the two axes other than ax.</summary>
		static bool across(Vector3 lo, Vector3 hi, Shape s, int ax)
		{
			for (int i = 0; i < 3; i++)
				if (i != ax && (lo[i] >= s.max[i] - eps || s.min[i] >= hi[i] - eps)) return false;
			return true;
		}

		/// <summary>The nearest collider the ray enters within maxDistance (triggers too, as the engine's default).
		/// Colliders the ray starts inside are not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0) return false;
			float best = maxDistance;
			foreach (Collider c in masked(layerMask))
			{
				Shape s = shape(c);
				if (ray(s, origin, dir, out float t, out Vector3 n) && t <= best)
				{
					best = t;
					hit = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
				}
			}
			return hit.collider != null;
		}
		static bool ray(Shape s, Vector3 o, Vector3 d, out float t, out Vector3 n)
		{
			t = 0; n = Vector3.zero;
			if (s.round)
			{
				Vector3 oc = o - s.c;
				float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - s.r * s.r, disc = b * b - q;
				if (q <= 0 || b > 0 || disc < 0) return false;
				t = -b - (float)Math.Sqrt(disc);
				n = (o + d * t - s.c).normalized;
				return true;
			}
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] <= s.min[i] || o[i] >= s.max[i]) return false;
					continue;
				}
				float t1 = (s.min[i] - o[i]) / d[i], t2 = (s.max[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
			}
			if (axis < 0 || near < 0 || near > far) return false;
			t = near;
			n[axis] = d[axis] > 0 ? -1 : 1;
			return true;
		}

		/// <summary>Colliders on the masked layers touching the sphere (triggers too).</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			Shape b = ball(position, radius);
			return masked(layerMask).Where(c => overlap(b, shape(c), false)).ToArray();
		}
	}
}
