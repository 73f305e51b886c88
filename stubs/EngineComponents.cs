// Stand-in for Unity's built-in components: plain physics (sphere and box triggers, overlap tests,
// rigidbodies that keep their state), navigation agents that walk straight to their destination,
// camera projection, animator parameters, audio sources, renderers and materials. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		internal float Scale { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal virtual float Radius { get { return 0f; } }
		internal virtual Vector3 HalfSize { get { return Vector3.zero; } }
		// Where the shape is this step: a sphere (radius) or an axis-aligned box (half size).
		internal Vector3 m_Center, m_Half;
		internal float m_Radius;
		internal Collider Place() { m_Center = WorldCenter; m_Radius = Radius; m_Half = HalfSize; return this; }

		internal bool Overlaps(Collider o)
		{
			if (m_Radius > 0 && o.m_Radius > 0) return (m_Center - o.m_Center).sqrMagnitude <= (m_Radius + o.m_Radius) * (m_Radius + o.m_Radius);
			if (m_Radius > 0) return o.Meets(m_Center, m_Radius);
			if (o.m_Radius > 0) return Meets(o.m_Center, o.m_Radius);
			Vector3 d = m_Center - o.m_Center, s = m_Half + o.m_Half;
			return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
		}
		internal bool Meets(Vector3 point, float radius)
		{
			if (m_Radius > 0) return Vector3.Distance(m_Center, point) <= m_Radius + radius;
			Vector3 c = m_Center, h = m_Half;
			Vector3 nearest = new Vector3(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y), Mathf.Clamp(point.z, c.z - h.z, c.z + h.z));
			return Vector3.Distance(nearest, point) <= radius;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius * Scale; } }
	}

	// A capsule counts as a sphere of its radius.
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override float Radius { get { return radius * Scale; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize { get { return Vector3.Scale(size, transform.lossyScale) / 2f; } }
	}

	public class CharacterJoint : Component { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public float drag;
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
	}

	public static class Physics
	{
		// Pairs of objects in contact, with the colliders that met: one set of messages per pair of objects.
		internal static readonly Dictionary<Tuple<GameObject, GameObject>, Collider[]> s_Pairs = new Dictionary<Tuple<GameObject, GameObject>, Collider[]>();

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Live().Where(c => c.Meets(position, radius)).ToArray();
		}
		// There is no terrain or other geometry to hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }

		static List<Collider> Live()
		{
			var list = new List<Collider>();
			foreach (GameObject g in EngineLoop.s_Objects)
				foreach (Component c in g.m_Components)
					if (c is Collider && ((Collider)c).m_Enabled && g.activeInHierarchy) list.Add(((Collider)c).Place());
			return list;
		}

		static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
			for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		static bool Live(GameObject g) { return g.activeInHierarchy && g.m_Components.OfType<Collider>().Any(c => c.m_Enabled); }

		// One fixed step: OnTriggerEnter/Stay/Exit to both objects wherever a trigger meets another collider.
		internal static void Simulate()
		{
			var byObject = Live().GroupBy(c => c.gameObject).Select(g => g.ToArray()).ToList();
			var now = new Dictionary<Tuple<GameObject, GameObject>, Collider[]>();
			for (int i = 0; i < byObject.Count; i++)
				for (int j = i + 1; j < byObject.Count; j++)
				{
					if (!byObject[i].Any(x => x.isTrigger) && !byObject[j].Any(x => x.isTrigger)) continue;
					Collider[] met = null;
					foreach (Collider a in byObject[i])
						foreach (Collider b in byObject[j])
							if (met == null && (a.isTrigger || b.isTrigger) && a.Overlaps(b)) met = new[] { a, b };
					if (met != null && !Related(met[0].transform, met[1].transform)) now[Tuple.Create(met[0].gameObject, met[1].gameObject)] = met;
				}
			foreach (var gone in s_Pairs.Where(p => !now.ContainsKey(p.Key)).ToList())
			{
				s_Pairs.Remove(gone.Key);
				if (Live(gone.Key.Item1) && Live(gone.Key.Item2)) Tell(gone.Value, "OnTriggerExit");
			}
			foreach (var pair in now)
			{
				if (!Live(pair.Key.Item1) || !Live(pair.Key.Item2)) continue;
				string message = s_Pairs.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter";
				s_Pairs[pair.Key] = pair.Value;
				Tell(pair.Value, message);
			}
		}

		static void Tell(Collider[] met, string message)
		{
			for (int side = 0; side < 2; side++)
				foreach (MonoBehaviour b in met[side].gameObject.m_Components.OfType<MonoBehaviour>().ToList())
					if (b.isActiveAndEnabled && Live(met[1 - side].gameObject)) EngineLoop.Send(b, message, met[1 - side]);
		}
	}

	// Walks in a straight line to its destination at its speed while enabled and not stopped.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float acceleration = 8f;
		public float baseOffset;
		public float stoppingDistance;
		internal bool m_HasPath, m_Stopped;
		internal Vector3 m_Destination;
		public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }
		public bool hasPath { get { return m_HasPath; } }
		public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; return true; }
		public void Stop() { m_Stopped = true; }
		public void Resume() { m_Stopped = false; }
		public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

		internal static void MoveAll()
		{
			foreach (NavMeshAgent a in EngineLoop.ActiveObjects().SelectMany(g => g.m_Components.OfType<NavMeshAgent>()).ToList())
				if (a.m_Enabled && a.m_HasPath && !a.m_Stopped)
					a.transform.position = Vector3.MoveTowards(a.transform.position, a.m_Destination, a.speed * Time.deltaTime);
		}
	}

	public class NavMeshObstacle : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;

		public static Camera main
		{
			get { return EngineLoop.s_Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		// Perspective projection: x and y in pixels from the bottom left, z the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = Math.Abs(p.z) < 1e-5f ? 1e-5f : p.z;
			float f = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float aspect = (float)pixelWidth / pixelHeight;
			return new Vector3((p.x * f / aspect / depth + 1f) * pixelWidth / 2f, (p.y * f / depth + 1f) * pixelHeight / 2f, p.z);
		}
	}

	/// <summary>Keeps its parameters (floats, bools and triggers); nothing is animated.</summary>
	public class Animator : Behaviour
	{
		/// <summary>What the controller's entry clip does to the scene, given by the scene (art is not here).</summary>
		public Action EntryClip;
		void OnEnable() { if (EntryClip != null) EntryClip(); }
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { m_Bools[name] = true; }
		public void ResetTrigger(string name) { m_Bools[name] = false; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Plays nothing aloud; it keeps what it was asked to play and for how long it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		internal bool m_Playing, m_Paused;
		internal double m_StartedAt;
		public AudioClip lastOneShot;
		public bool isPlaying { get { return m_Playing && !m_Paused && clip != null && (loop || Time.s_Time - m_StartedAt < clip.length); } }
		public void Play() { m_Playing = true; m_Paused = false; m_StartedAt = Time.s_Time; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Paused = true; }
		public void UnPause() { m_Paused = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		internal Material m_Material;
		internal bool m_Owned;
		public bool enabled = true;
		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_Owned = false; } }
		// As Unity's: the first read gives this renderer its own copy of the material.
		public Material material
		{
			get
			{
				if (m_Material == null) m_Material = new Material { name = "Default" };
				if (!m_Owned) { m_Material = new Material(m_Material); m_Owned = true; }
				return m_Material;
			}
			set { m_Material = value; m_Owned = false; }
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float startRotation;
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public static class RectTransformUtility
	{
		// Screen-space overlay: a UI object's position is in screen pixels, so the local point is the
		// screen point relative to the rectangle.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
			return true;
		}
	}
}
