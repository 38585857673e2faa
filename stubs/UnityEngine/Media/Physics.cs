// Stand-in for the engine: plain physics on axis-aligned boxes (raycasts, overlap tests, trigger
// messages, character-controller moves). No simulation.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Vector3 _point;
		internal float _distance;
		internal Collider _collider;

		public Vector3 point { get { return _point; } }
		public float distance { get { return _distance; } }
		public Collider collider { get { return _collider; } }
		public Transform transform { get { return _collider != null ? _collider.transform : null; } }
	}

	public static class Physics
	{
		// As in the engine: every layer except 2 ("Ignore Raycast").
		private const int DefaultRaycastLayers = ~(1 << 2);
		private const int AllLayers = ~0;

		private static Vector3 s_gravity = new Vector3(0f, -9.81f, 0f);
		private static readonly HashSet<ColliderPair> s_ignored = new HashSet<ColliderPair>();
		private static List<ColliderPair> s_contacts = new List<ColliderPair>();

		public static Vector3 gravity
		{
			get { return s_gravity; }
			set { s_gravity = value; }
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return DoRaycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return DoRaycast(origin, direction, distance, DefaultRaycastLayers, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return DoRaycast(origin, direction, distance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return DoRaycast(start, d, d.magnitude, layerMask, out hitInfo);
		}

		/// <summary>Colliders (triggers included) whose box touches the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> result = new List<Collider>();
			float r2 = radius * radius;
			foreach (Collider c in ActiveColliders())
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				float dx = Math.Max(Math.Max(lo.x - position.x, 0f), position.x - hi.x);
				float dy = Math.Max(Math.Max(lo.y - position.y, 0f), position.y - hi.y);
				float dz = Math.Max(Math.Max(lo.z - position.z, 0f), position.z - hi.z);
				if (dx * dx + dy * dy + dz * dz <= r2)
					result.Add(c);
			}
			return result.ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		/// <summary>Ignored pairs do not block each other in CharacterController.Move.</summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if ((object)collider1 == null || (object)collider2 == null)
				return;
			ColliderPair p = new ColliderPair(collider1, collider2);
			if (ignore)
				s_ignored.Add(p);
			else
				s_ignored.Remove(p);
		}

		// ---------------------------------------------------------------- internals

		internal static bool IsIgnored(Collider a, Collider b)
		{
			return s_ignored.Count > 0 && s_ignored.Contains(new ColliderPair(a, b));
		}

		// Enabled colliders with a shape, on live active objects, in the engine's object order.
		internal static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			Object[] found = Object.FindObjectsOfType(typeof(Collider));
			if (found == null)
				return list;
			foreach (Object o in found)
			{
				Collider c = o as Collider;
				if (c == null || !c.enabled || !c.HasShape)
					continue;
				GameObject go = c.gameObject;
				if (go == null || !go.active)
					continue;
				list.Add(c);
			}
			return list;
		}

		// Nearest collider box the ray enters within maxDistance. A ray that starts inside a box does not
		// hit that box (as in the engine). Triggers are hit too (as in the engine of that era).
		private static bool DoRaycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float len = direction.magnitude;
			if (!(len > 0f) || float.IsNaN(maxDistance) || maxDistance < 0f)
				return false;
			Vector3 dir = direction * (1f / len);
			float best = float.PositiveInfinity;
			Collider bestCollider = null;
			foreach (Collider c in ActiveColliders())
			{
				int layer = c.gameObject.layer;
				if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0)
					continue;
				float t;
				if (RayEntersBox(origin, dir, c.bounds, out t) && t <= maxDistance && t < best)
				{
					best = t;
					bestCollider = c;
				}
			}
			if ((object)bestCollider == null)
				return false;
			hitInfo._collider = bestCollider;
			hitInfo._distance = best;
			hitInfo._point = origin + dir * best;
			return true;
		}

		private static bool RayEntersBox(Vector3 o, Vector3 d, Bounds b, out float tEnter)
		{
			Vector3 lo = b.min, hi = b.max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			tEnter = 0f;
			if (!Slab(o.x, d.x, lo.x, hi.x, ref tmin, ref tmax)) return false;
			if (!Slab(o.y, d.y, lo.y, hi.y, ref tmin, ref tmax)) return false;
			if (!Slab(o.z, d.z, lo.z, hi.z, ref tmin, ref tmax)) return false;
			if (tmax < tmin || tmin < 0f)
				return false; // missed, behind, or starting inside
			tEnter = tmin;
			return true;
		}

		private static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-12f)
				return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
			if (t1 > tmin) tmin = t1;
			if (t2 < tmax) tmax = t2;
			return tmin <= tmax;
		}

		internal static bool Overlaps(Bounds a, Bounds b)
		{
			Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
			return alo.x <= bhi.x && ahi.x >= blo.x
				&& alo.y <= bhi.y && ahi.y >= blo.y
				&& alo.z <= bhi.z && ahi.z >= blo.z;
		}

		// Trigger messages, once per frame after FixedUpdate. A pair counts when at least one collider is a
		// trigger, they sit on different objects, and one of them is a CharacterController or has a
		// Rigidbody (as in the engine: two static colliders never report). Objects that are deactivated,
		// destroyed or whose collider is disabled leave silently (no OnTriggerExit, as in the engine).
		internal static void UpdateTriggers()
		{
			List<Collider> cols = ActiveColliders();
			int n = cols.Count;
			Bounds[] bounds = new Bounds[n];
			bool[] dynamic = new bool[n];
			bool anyTrigger = false;
			for (int i = 0; i < n; i++)
			{
				bounds[i] = cols[i].bounds;
				dynamic[i] = cols[i] is CharacterController || cols[i].AttachedRigidbody() != null;
				if (cols[i].isTrigger) anyTrigger = true;
			}

			List<ColliderPair> current = new List<ColliderPair>();
			if (anyTrigger)
			{
				for (int i = 0; i < n; i++)
				{
					for (int j = i + 1; j < n; j++)
					{
						Collider a = cols[i], b = cols[j];
						if (!a.isTrigger && !b.isTrigger) continue;
						if (!dynamic[i] && !dynamic[j]) continue;
						if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
						if (!Overlaps(bounds[i], bounds[j])) continue;
						// The trigger comes first so it hears about the other collider first.
						current.Add(a.isTrigger ? new ColliderPair(a, b) : new ColliderPair(b, a));
					}
				}
			}

			HashSet<Collider> present = new HashSet<Collider>(cols, ReferenceEqualityComparer.Instance as IEqualityComparer<Collider>);
			HashSet<ColliderPair> now = new HashSet<ColliderPair>(current);
			HashSet<ColliderPair> before = new HashSet<ColliderPair>(s_contacts);
			List<ColliderPair> previous = s_contacts;
			s_contacts = current;

			foreach (ColliderPair p in previous)
			{
				if (now.Contains(p)) continue;
				if (!present.Contains(p.A) || !present.Contains(p.B)) continue;
				Send(p, "OnTriggerExit");
			}
			foreach (ColliderPair p in current)
				Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
		}

		private static void Send(ColliderPair p, string message)
		{
			GameObject ga = p.A != null ? p.A.gameObject : null;
			GameObject gb = p.B != null ? p.B.gameObject : null;
			if (ga != null)
				Engine.SendToGameObject(ga, message, p.B, true);
			if (gb != null)
				Engine.SendToGameObject(gb, message, p.A, true);
		}

		internal static void ResetState()
		{
			s_gravity = new Vector3(0f, -9.81f, 0f);
			s_ignored.Clear();
			s_contacts = new List<ColliderPair>();
		}

		// Unordered pair of colliders compared by reference.
		internal struct ColliderPair : IEquatable<ColliderPair>
		{
			public readonly Collider A;
			public readonly Collider B;

			public ColliderPair(Collider a, Collider b)
			{
				A = a;
				B = b;
			}

			public bool Equals(ColliderPair other)
			{
				return (ReferenceEquals(A, other.A) && ReferenceEquals(B, other.B))
					|| (ReferenceEquals(A, other.B) && ReferenceEquals(B, other.A));
			}

			public override bool Equals(object obj)
			{
				return obj is ColliderPair && Equals((ColliderPair)obj);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
			}
		}
	}

	public class Collider : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>Triggers report OnTriggerEnter/Stay/Exit instead of blocking character controllers.</summary>
		public bool isTrigger { get; set; }

		/// <summary>World-space axis-aligned box.</summary>
		public Bounds bounds { get { return ComputeBounds(); } }

		// False when the collider has been emptied (zero-size box, mesh collider whose mesh was cleared).
		internal virtual bool HasShape { get { return true; } }

		internal virtual Bounds ComputeBounds()
		{
			return BoxToWorld(transform, Vector3.zero, Vector3.one);
		}

		internal Rigidbody AttachedRigidbody()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody rb = t.GetComponent(typeof(Rigidbody)) as Rigidbody;
				if (rb != null)
					return rb;
			}
			return null;
		}

		// The world box around the eight transformed corners of a local box.
		internal static Bounds BoxToWorld(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 h = size * 0.5f;
			Vector3 lo = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			Vector3 hi = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
			Matrix4x4 m = t != null ? t.localToWorldMatrix : Matrix4x4.identity;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(
					center.x + ((i & 1) != 0 ? h.x : -h.x),
					center.y + ((i & 2) != 0 ? h.y : -h.y),
					center.z + ((i & 4) != 0 ? h.z : -h.z));
				Vector3 w = m.MultiplyPoint3x4(corner);
				lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
				hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
			}
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			b.SetMinMax(lo, hi);
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		private Vector3 _center = Vector3.zero;
		private Vector3 _size = Vector3.one;

		public Vector3 center
		{
			get { return _center; }
			set { _center = value; }
		}

		/// <summary>Local size; (0,0,0) empties the collider (nothing hits it).</summary>
		public Vector3 size
		{
			get { return _size; }
			set { _size = value; }
		}

		internal override bool HasShape
		{
			get { return !(_size.x == 0f && _size.y == 0f && _size.z == 0f); }
		}

		internal override Bounds ComputeBounds()
		{
			return BoxToWorld(transform, _center, _size);
		}
	}

	public class MeshCollider : Collider
	{
		private Mesh _mesh;
		private bool _meshAssigned;

		/// <summary>Until assigned, the MeshFilter's mesh; assigning null removes the collision.</summary>
		public Mesh sharedMesh
		{
			get
			{
				if (_meshAssigned)
					return _mesh;
				MeshFilter mf = GetComponent(typeof(MeshFilter)) as MeshFilter;
				return mf != null ? mf.sharedMesh : null;
			}
			set
			{
				_mesh = value;
				_meshAssigned = true;
			}
		}

		internal override bool HasShape
		{
			get { return !_meshAssigned || _mesh != null; }
		}

		// The mesh's box, else the renderer's box, else a unit box.
		internal override Bounds ComputeBounds()
		{
			Mesh m = sharedMesh;
			if (m != null && m.HasVertices)
			{
				Bounds lb = m.bounds;
				return BoxToWorld(transform, lb.center, lb.size);
			}
			Renderer r = GetComponent(typeof(Renderer)) as Renderer;
			if (r != null)
				return r.bounds;
			return base.ComputeBounds();
		}
	}

	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public class ControllerColliderHit
	{
		internal Collider _collider;
		internal Vector3 _moveDirection;

		public Collider collider { get { return _collider; } }
		public GameObject gameObject { get { return _collider != null ? _collider.gameObject : null; } }
		public Rigidbody rigidbody { get { return _collider != null ? _collider.AttachedRigidbody() : null; } }
		public Vector3 moveDirection { get { return _moveDirection; } }
	}

	/// <summary>
	/// A box of height x (2 radius) x (2 radius) centred on the transform (scaled by its scale). Move slides along the axes and
	/// stops at non-trigger colliders (other than its own hierarchy and ignored pairs).
	/// </summary>
	public class CharacterController : Collider
	{
		private const float Eps = 1e-4f;

		private float _height = 2f;
		private float _radius = 0.5f;
		private Vector3 _velocity = Vector3.zero;
		private CollisionFlags _flags = CollisionFlags.None;
		private float _fallSpeed;

		public float height
		{
			get { return _height; }
			set { _height = value; }
		}

		public float radius
		{
			get { return _radius; }
			set { _radius = value; }
		}

		/// <summary>The last move's actual displacement divided by Time.deltaTime.</summary>
		public Vector3 velocity { get { return _velocity; } }

		public CollisionFlags collisionFlags { get { return _flags; } }

		public bool isGrounded { get { return (_flags & CollisionFlags.Below) != 0; } }

		internal override Bounds ComputeBounds()
		{
			Vector3 h = HalfExtents();
			return new Bounds(transform.position, h * 2f);
		}

		// As in the engine, the transform's scale scales the shape (radius by the larger of x and z).
		private Vector3 HalfExtents()
		{
			Vector3 s = transform.lossyScale;
			float r = _radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			return new Vector3(r, _height * Math.Abs(s.y) * 0.5f, r);
		}

		/// <summary>Moves by a displacement; returns where it was blocked. Sends OnControllerColliderHit.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Transform t = transform;
			Vector3 start = t.position;
			Vector3 half = HalfExtents();

			List<Collider> blockers = new List<Collider>();
			List<Bounds> boxes = new List<Bounds>();
			foreach (Collider c in Physics.ActiveColliders())
			{
				if (c.isTrigger || ReferenceEquals(c, this) || IsInOwnHierarchy(c) || Physics.IsIgnored(this, c))
					continue;
				blockers.Add(c);
				boxes.Add(c.bounds);
			}

			float[] pos = { start.x, start.y, start.z };
			float[] ext = { half.x, half.y, half.z };
			float[] delta = { motion.x, motion.y, motion.z };
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> hits = new List<Collider>();

			// Upward part first, then the sides, then the downward part (as the engine does).
			int[] order = motion.y > 0f ? new[] { 1, 0, 2 } : new[] { 0, 2, 1 };
			foreach (int axis in order)
			{
				float d = delta[axis];
				if (d == 0f)
					continue;
				Collider hit;
				float allowed = SweepAxis(pos, ext, axis, d, blockers, boxes, out hit);
				pos[axis] += allowed;
				if ((object)hit != null)
				{
					if (axis == 1)
						flags |= d < 0f ? CollisionFlags.Below : CollisionFlags.Above;
					else
						flags |= CollisionFlags.Sides;
					if (!hits.Exists(h => ReferenceEquals(h, hit)))
						hits.Add(hit);
				}
			}

			Vector3 end = new Vector3(pos[0], pos[1], pos[2]);
			t.position = end;
			_flags = flags;
			float dt = Time.deltaTime;
			if (dt > 0f)
				_velocity = (end - start) * (1f / dt);

			if (hits.Count > 0)
			{
				float len = motion.magnitude;
				Vector3 dir = len > 0f ? motion * (1f / len) : Vector3.zero;
				foreach (Collider c in hits)
				{
					ControllerColliderHit h = new ControllerColliderHit();
					h._collider = c;
					h._moveDirection = dir;
					Engine.SendToGameObject(gameObject, "OnControllerColliderHit", h, true);
				}
			}
			return flags;
		}

		/// <summary>Moves at a speed (y ignored), applying gravity and Time.deltaTime itself; returns isGrounded.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			if (!(dt > 0f))
				return isGrounded;
			if (isGrounded)
				_fallSpeed = 0f;
			_fallSpeed += Physics.gravity.y * dt;
			Move(new Vector3(speed.x * dt, _fallSpeed * dt, speed.z * dt));
			if (isGrounded)
				_fallSpeed = 0f;
			return isGrounded;
		}

		private bool IsInOwnHierarchy(Collider c)
		{
			Transform mine = transform;
			for (Transform t = c.transform; t != null; t = t.parent)
				if (ReferenceEquals(t, mine))
					return true;
			return false;
		}

		// How far the box can move along one axis before touching a blocker it was not already overlapping.
		private static float SweepAxis(float[] pos, float[] ext, int axis, float d, List<Collider> blockers, List<Bounds> boxes, out Collider hit)
		{
			hit = null;
			float allowed = d;
			float myLo = pos[axis] - ext[axis], myHi = pos[axis] + ext[axis];
			for (int i = 0; i < boxes.Count; i++)
			{
				Bounds b = boxes[i];
				Vector3 blo = b.min, bhi = b.max;
				bool overlapOthers = true;
				for (int k = 0; k < 3 && overlapOthers; k++)
				{
					if (k == axis) continue;
					float lo = Get(blo, k), hi = Get(bhi, k);
					float mlo = pos[k] - ext[k], mhi = pos[k] + ext[k];
					if (Math.Min(mhi, hi) - Math.Max(mlo, lo) <= Eps)
						overlapOthers = false;
				}
				if (!overlapOthers)
					continue;
				float bl = Get(blo, axis), bh = Get(bhi, axis);
				if (d > 0f)
				{
					if (myHi > bl + Eps) continue; // already overlapping or beyond
					float limit = Math.Max(bl - myHi, 0f);
					if (limit < allowed)
					{
						allowed = limit;
						hit = blockers[i];
					}
				}
				else
				{
					if (myLo < bh - Eps) continue;
					float limit = Math.Min(bh - myLo, 0f);
					if (limit > allowed)
					{
						allowed = limit;
						hit = blockers[i];
					}
				}
			}
			return allowed;
		}

		private static float Get(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : (axis == 1 ? v.y : v.z);
		}
	}

	/// <summary>No simulation: forces are only added up.</summary>
	public class Rigidbody : Component
	{
		internal Vector3 _force = Vector3.zero;

		public void AddForce(Vector3 force)
		{
			_force = _force + force;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			_force = _force + force;
		}
	}
}
