// Stand-in for the Unity engine (namespace UnityEngine): the members this project calls and no
// others. Objects, components, behaviours and transforms; Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		// Unity's rule: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return id; }

		public static void Destroy(Object o)
		{
			if (o != null)
				Host.destroyQueue.Add(o);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copied GameObject is returned even when a component was passed. Unity returns
			// the matching component on the copy.
			GameObject copy = Host.Copy(((original as Component)?.gameObject) ?? (GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only Awake is sent here. Unity also calls OnEnable on each enabled behaviour right
			// after its Awake.
			Host.Wake(copy);
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Host.LiveComponents().Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isModel;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		internal bool inScene { get { return !destroyed && !transform.root.gameObject.isModel; } }
		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				// Only Awake is sent, and only to components not yet awake. Unity also sends
				// OnEnable or OnDisable to the behaviours whose active state changes.
				activeSelf = value;
				if (!Host.loading)
					Host.Wake(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			Host.FillStyles(c);
			// Unity also calls OnEnable on a new enabled behaviour here; this stub sends only
			// Awake.
			if (!Host.loading)
				Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public bool CompareTag(string t) { return tag == t; }

		public static GameObject Find(string name)
		{
			// This compares the plain name only. Unity also accepts a path through the hierarchy,
			// separated by slashes.
			return Host.objects.FirstOrDefault(g => g.inScene && g.activeInHierarchy && g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awake;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (gameObject.inScene && gameObject.activeInHierarchy)
					Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos, localEuler;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }
		public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEuler = value.eulerAngles; } }

		// World values are the parent's plus the local ones: no rotation of offsets.
		public Vector3 position
		{
			get { return parent == null ? localPos : parent.position + localPos; }
			set { localPos = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles
		{
			get { return parent == null ? localEuler : parent.eulerAngles + localEuler; }
			set { localEuler = parent == null ? value : value - parent.eulerAngles; }
		}

		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, e = eulerAngles;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				eulerAngles = e;
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
		internal int steppedFrame;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float time { get { return Host.frameCount * deltaTime; } }
		/// <summary>
		/// The step is fixed at 0.02 seconds, so each frame advances time by the same amount. Unity
		/// measures the real time since the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}
}
