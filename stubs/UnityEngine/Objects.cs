// Stand-in for the Unity engine's scene objects: Object (with Unity's null rule), GameObject,
// Component, Transform, MonoBehaviour, Camera, colliders, AudioSource and AudioClip. There is no
// renderer and no sound device. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
			Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.Root.gameObject.keepOnLoad = true;
		}

		/// <summary>The first live component of that type on an active object.</summary>
		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}

	public class GameObject : Object
	{
		public string name;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool activeSelf = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform(this);
			Engine.objects.Add(this);
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				activeSelf = value;
				if (value) Engine.AwakeAll(this);
			}
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
			if (state) Engine.AwakeAll(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && activeInHierarchy) Engine.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			// Names are compared whole, so a name containing '/' is never walked as a path as in
			// Unity, and only objects active in the hierarchy are found.
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>Calls the named method, private ones included, on each MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				// Only parameterless methods are found, whereas Unity's SendMessage also reaches
				// methods that take one parameter.
				MethodInfo m = MonoBehaviour.Method(b.GetType(), methodName);
				if (m == null) continue;
				received = true;
				b.Invoke(m);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			foreach (Component c in components.ToList()) c.DestroyNow();
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	/// <summary>A destroyed component leaves its object's list at once, so the lists hold live ones only.</summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		internal override void DestroyNow()
		{
			base.DestroyNow();
			gameObject.components.Remove(this);
		}
	}

	/// <summary>Position and scale in a parent chain; there is no rotation.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		internal Transform(GameObject owner) { gameObject = owner; }

		/// <summary>Setting the parent keeps the local position and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Only the child lists change here, so the world position moves with the new
				// parent, unlike Unity, which keeps the world position when a parent is set.
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		internal Transform Root { get { return parentTransform == null ? this : parentTransform.Root; } }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return methods[key] = found;
		}

		/// <summary>Runs a life-cycle or message method; one that returns IEnumerator runs as a coroutine.</summary>
		internal void Invoke(MethodInfo m)
		{
			if (m.Invoke(this, null) is IEnumerator routine) StartCoroutine(routine);
		}

		internal void Call(string name)
		{
			MethodInfo m = Method(GetType(), name);
			if (m != null) Invoke(m);
		}

		/// <summary>Runs the routine up to its first yield now, and on from there in the frame loop.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }
	}

	public class Camera : Component
	{
		public float orthographicSize = 480;

		/// <summary>The first camera on an active object.</summary>
		public static Camera main { get { return FindObjectOfType(typeof(Camera)) as Camera; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		/// <summary>A ray from the camera's plane straight into the screen.</summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
	}

	public abstract class Collider : Component
	{
		public Vector3 center;
		public abstract Bounds bounds { get; }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d = bounds.Enter(ray);
			hitInfo = new RaycastHit { collider = d >= 0 ? this : null, distance = d };
			return d >= 0 && d <= maxDistance;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The sphere stands in as its bounding cube, so Raycast can hit corners that
				// Unity's sphere test misses. The radius grows by the largest absolute axis scale:
				// radius 0.5 with scale (2, 3, 1) gives a cube 3 wide.
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(2 * r, 2 * r, 2 * r));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 box = Vector3.Scale(s, size);
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Math.Abs(box.x), Math.Abs(box.y), Math.Abs(box.z)));
			}
		}
	}

	public class AudioClip : Object
	{
		public string name;
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>There is no sound device: Play prints and records the clip's name.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public void Play() { Engine.Print("play " + clip.name); }
		/// <summary>
		/// Stop does nothing here, while Unity's stops the clip; Play also ignores volume, pitch
		/// and loop.
		/// </summary>
		public void Stop() { }
	}
}
