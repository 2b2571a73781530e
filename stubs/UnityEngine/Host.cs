// Stand-in for the Unity engine: the frame loop, scenes, messages, copies of models, and the host
// side that a program playing the user calls (scenes it registers, models, input, clicks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly Dictionary<string, GameObject> models = new Dictionary<string, GameObject>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static int frameCount;
		internal static object pendingLevel;
		internal static bool loading;

		public static bool joystickConnected;
		public static bool quitRequested;
		public static string loadedScene;

		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Keeps a model out of the scene; Resources.Load finds it by name.</summary>
		public static void AddModel(string name, GameObject model)
		{
			model.isModel = true;
			models[name] = model;
		}

		public static GameObject CreateModel(string name)
		{
			var model = new GameObject(name);
			AddModel(name, model);
			return model;
		}

		public static void LoadScene(object level)
		{
			var scene = level is int i ? scenes[i] : scenes.First(s => s.name == (string)level);
			foreach (GameObject g in objects.Where(g => g.inScene).ToList())
				Discard(g);
			routines.Clear();
			Physics.Reset();
			loadedScene = scene.name;
			// As a loaded scene: every object is made and set before the first Awake.
			loading = true;
			int first = objects.Count;
			scene.build();
			loading = false;
			foreach (GameObject g in objects.Skip(first).ToList())
				Wake(g);
		}

		public static void Press(string button) { buttonsDown.Add(button); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		public static void Click(int control) { GUI.clickAt = control; }
		public static void Hover(int control) { GUI.hoverAt = control; }

		/// <summary>The last GUI pass, a line a thing drawn.</summary>
		public static string Screen() { return string.Join(Environment.NewLine, GUI.lastPass); }

		public static void Frame()
		{
			frameCount++;
			foreach (Behaviour b in LiveBehaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			// Exactly one FixedUpdate runs per frame here, because the frame time equals the
			// physics step. Unity runs zero or several per rendered frame.
			foreach (Behaviour b in LiveBehaviours())
				Send(b, "FixedUpdate");
			Physics.Step(Time.deltaTime);
			foreach (Behaviour b in LiveBehaviours())
				Send(b, "Update");
			foreach (Coroutine r in routines.ToList())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.steppedFrame < frameCount && Time.time >= r.wakeAt - 1e-4f && !Step(r))
					routines.Remove(r);
			DG.Tweening.DOTween.Update(Time.deltaTime);
			GUI.BeginPass();
			// OnGUI is sent once per frame here. Unity calls it at least twice, for layout and for
			// repaint, and once more for each input event.
			foreach (Behaviour b in LiveBehaviours())
			{
				GUI.BeginCall();
				Send(b, "OnGUI");
			}
			GUI.EndPass();
			foreach (Object o in destroyQueue.ToList())
				Discard(o);
			destroyQueue.Clear();
			buttonsDown.Clear();
			if (pendingLevel != null)
			{
				object level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		internal static IEnumerable<Component> LiveComponents()
		{
			return objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components).ToList();
		}

		static IEnumerable<Behaviour> LiveBehaviours()
		{
			return LiveComponents().OfType<Behaviour>().Where(b => b.enabled && !b.destroyed);
		}

		static void Discard(Object o)
		{
			if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)o;
			foreach (Transform child in g.transform)
				Discard(child.gameObject);
			g.transform.parent = null;
			foreach (Component each in g.components)
				each.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Coroutine { owner = owner, routine = routine };
			if (Step(r))
				routines.Add(r);
			return r;
		}

		static bool Step(Coroutine r)
		{
			r.steppedFrame = frameCount;
			try
			{
				if (!r.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				return false;
			}
			// Any other yielded value, such as a nested coroutine or WaitForEndOfFrame, waits one
			// frame here. Unity waits for that coroutine to finish, or for the end of the frame.
			r.wakeAt = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		/// <summary>Calls the message on the component, private methods and base classes included.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			for (Type t = c.GetType(); t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null)
					continue;
				try
				{
					m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
				}
				catch (TargetInvocationException e)
				{
					Console.Error.WriteLine(e.InnerException);
				}
				return;
			}
		}

		internal static void SendToObject(GameObject g, string message, object arg)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, arg);
		}

		/// <summary>What the engine's serializer does: public GUIStyle fields left null get a style
		/// named after the field.</summary>
		internal static void FillStyles(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
					f.SetValue(c, new GUIStyle { name = f.Name });
		}

		/// <summary>Awake, once, for each component of an active object in the scene.</summary>
		internal static void Wake(GameObject g)
		{
			if (!g.inScene || !g.activeInHierarchy)
				return;
			foreach (Component c in g.components.Where(c => !c.awake).ToList())
			{
				c.awake = true;
				Send(c, "Awake");
			}
			foreach (Transform child in g.transform)
				Wake(child.gameObject);
		}

		/// <summary>Copies a hierarchy, components field by field, references inside it pointing at
		/// the copies.</summary>
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(original, null, map);
			// Every instance field is copied here, private and non-serialized ones included, and
			// arrays and generic lists are rebuilt one level deep. Unity's Instantiate copies only
			// serialized fields.
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			return copy;
		}

		static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1))
			{
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in original.transform)
				CopyObjects(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array made = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					made.SetValue(Remap(a.GetValue(i), map), i);
				return made;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var made = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					made.Add(Remap(item, map));
				return made;
			}
			return value;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Game_Data"); } }

		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		/// <summary>
		/// This only prints the address. Unity opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		/// <summary>
		/// This only sets a flag for the host to read. Unity closes the running player.
		/// </summary>
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here. Unity reports the current window or screen size in pixels.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class Input
	{
		public static string[] GetJoystickNames() { return Host.joystickConnected ? new[] { "Joystick" } : new string[0]; }
		public static bool GetButtonDown(string button) { return Host.buttonsDown.Contains(button); }
		public static float GetAxis(string axis) { return Host.axes.TryGetValue(axis, out float v) ? v : 0; }
	}

	public static class Resources
	{
		/// <summary>Textures are blank (the art is missing); a GameObject is a model the host added.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(Texture2D))
				return (T)(Object)new Texture2D(64, 64) { name = path };
			return Host.models.TryGetValue(path, out GameObject model) ? model as T : null;
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}
}
