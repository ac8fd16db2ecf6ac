// Stand-in for Unity's physics, plain but real: box and sphere colliders in world space from their
// transform, raycasts and linecasts with layer masks, trigger enter/stay/exit checked each frame between
// a trigger and a collider on an object with a Rigidbody or CharacterController, CharacterController.Move.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct LayerMask
	{
		static readonly string[] s_Names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
			"Floor", "Kaia", "Ghost", "GhostPushable", "Pushable", "LightCrystal", "Mirror", "MovementTile",
			"PressurePlate", "TurnSwitch", "Wind", "Torch", "BonusTile", "BonusPit", "Door", "Dog" };
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
		public static int NameToLayer(string layerName) { return layerName == "" ? -1 : Array.IndexOf(s_Names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : ""; }
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider { get { return m_Collider; } }
		public Transform transform
		{
			get
			{
				if (m_Collider == null) return null;
				Rigidbody body = m_Collider.attachedRigidbody;
				return body != null ? body.transform : m_Collider.transform;
			}
		}
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}

	public class Collider : Component
	{
		bool m_Enabled = true;
		public bool isTrigger;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Live { get { return m_Enabled && !m_Destroyed && gameObject.m_Active && !gameObject.m_Destroyed && !gameObject.m_IsAsset; } }
		internal bool HasBody { get { return this is CharacterController || attachedRigidbody != null; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float d; Vector3 n;
			if (!Live || !Intersect(ray, out d, out n) || d > maxDistance + 1e-4f) return false;
			hitInfo = new RaycastHit { m_Collider = this, distance = d, point = ray.GetPoint(d), normal = n };
			return true;
		}
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		/// <summary>Where a ray enters this collider; a ray that starts inside does not hit it, as in Unity.</summary>
		internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			Bounds b = bounds;
			return Slab(ray.origin, ray.direction, b.min, b.max, out distance, out normal);
		}

		internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.zero;
			if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z) return false;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1; float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmax < 0f || axis < 0) return false;
			distance = Mathf.Max(tmin, 0f);
			Vector3 nrm = Vector3.zero; nrm[axis] = sign;
			normal = nrm;
			return true;
		}

		internal virtual bool Overlaps(Collider other)
		{
			Bounds a = bounds, b = other.bounds;
			const float e = 1e-4f;
			for (int i = 0; i < 3; i++)
				if (a.min[i] >= b.max[i] - e || a.max[i] <= b.min[i] + e) return false;
			return true;
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			m_Enabled = ((Collider)source).m_Enabled;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
				h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
				Quaternion q = transform.rotation;
				Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
				Vector3 ext = new Vector3(
					Mathf.Abs(ax.x) * h.x + Mathf.Abs(ay.x) * h.y + Mathf.Abs(az.x) * h.z,
					Mathf.Abs(ax.y) * h.x + Mathf.Abs(ay.y) * h.y + Mathf.Abs(az.y) * h.z,
					Mathf.Abs(ax.z) * h.x + Mathf.Abs(ay.z) * h.y + Mathf.Abs(az.z) * h.z);
				return new Bounds(transform.TransformPoint(center), ext * 2f);
			}
		}

		// the ray meets the box in its own (rotated) frame, so a turned box gives a turned normal
		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			Quaternion q = transform.rotation, inv = Quaternion.Inverse(q);
			Vector3 h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
			bool hit = Slab(inv * (ray.origin - transform.TransformPoint(center)), inv * ray.direction, -h, h, out distance, out normal);
			normal = q * normal;
			return hit;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f); } }

		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.zero;
			Vector3 oc = ray.origin - WorldCenter;
			float r = WorldRadius;
			float c = oc.sqrMagnitude - r * r;
			if (c < 0f) return false;
			float b = Vector3.Dot(oc, ray.direction);
			float disc = b * b - c;
			if (disc < 0f || b > 0f) return false;
			distance = -b - Mathf.Sqrt(disc);
			normal = (ray.GetPoint(distance) - WorldCenter).normalized;
			return true;
		}

		internal override bool Overlaps(Collider other)
		{
			SphereCollider s = other as SphereCollider;
			if (s != null) return (WorldCenter - s.WorldCenter).magnitude < WorldRadius + s.WorldRadius - 1e-4f;
			Bounds b = other.bounds;
			return (b.ClosestPoint(WorldCenter) - WorldCenter).magnitude < WorldRadius - 1e-4f;
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>
		/// Always true in this stub, unlike Unity, where it tells whether the controller touched
		/// the ground during its last Move.
		/// </summary>
		public bool isGrounded { get { return true; } }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), new Vector3(radius * 2f, height, radius * 2f)); } }
		/// <summary>
		/// This stub shifts the transform by the whole motion with no collision and always returns
		/// CollisionFlags.None. Unity's Move stops and slides the controller against colliders in
		/// its way, and its flags report where it touched them.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		/// <summary>
		/// Both AddForce overloads have empty bodies in this stub, so velocity stays as it was. In
		/// Unity a force on a non-kinematic body changes its velocity according to the force mode
		/// and mass.
		/// </summary>
		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		/// <summary>
		/// Sleep and WakeUp do nothing in this stub, unlike Unity, where they put the body to sleep
		/// and wake it again.
		/// </summary>
		public void Sleep() { }
		public void WakeUp() { }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;
		public const int IgnoreRaycastLayer = 1 << 2;

		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_Touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		internal static void Reset() { s_Touching.Clear(); }

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.m_Active) continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if (col != null && col.Live) list.Add(col);
				}
			}
			return list;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit hit;
				if (c.Raycast(ray, out hit, distance)) hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }

		public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit h; return Linecast(start, end, out h, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit h; return Linecast(start, end, out h, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			if (d.sqrMagnitude < 1e-12f) { hitInfo = new RaycastHit(); return false; }
			return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask);
		}

		/// <summary>One physics step: trigger enter, stay and exit between overlapping colliders.</summary>
		internal static void Simulate()
		{
			List<Collider> all = Colliders();
			bool[] body = all.ConvertAll(c => c.HasBody).ToArray();
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>(), stayed = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if ((!body[i] && !body[j]) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					long key = Key(a, b);
					now.Add(key);
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					if (s_Touching.ContainsKey(key)) stayed.Add(pair); else { s_Touching[key] = pair; entered.Add(pair); }
				}
			}
			List<KeyValuePair<Collider, Collider>> exited = new List<KeyValuePair<Collider, Collider>>();
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> t in new List<KeyValuePair<long, KeyValuePair<Collider, Collider>>>(s_Touching))
			{
				if (now.Contains(t.Key)) continue;
				s_Touching.Remove(t.Key);
				if (t.Value.Key.Live && t.Value.Value.Live) exited.Add(t.Value);
			}
			foreach (KeyValuePair<Collider, Collider> p in entered) Notify("OnTriggerEnter", p);
			foreach (KeyValuePair<Collider, Collider> p in stayed) Notify("OnTriggerStay", p);
			foreach (KeyValuePair<Collider, Collider> p in exited) Notify("OnTriggerExit", p);
		}

		static long Key(Collider a, Collider b) { return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID(); }

		static void Notify(string message, KeyValuePair<Collider, Collider> p)
		{
			Tell(p.Key, p.Value, message);
			Tell(p.Value, p.Key, message);
		}

		static void Tell(Collider self, Collider other, string message)
		{
			if (self.m_Destroyed || other.m_Destroyed) return;
			self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
