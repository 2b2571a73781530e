// Stand-in for the Unity engine's immediate GUI: each pass records what is drawn and numbers the
// controls a user can click; the host clicks or hovers control N for the next pass.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Camera : Behaviour { }
	public class GUITexture : Behaviour { }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class RectOffset
	{
		public int bottom;
	}

	public enum TextAnchor { UpperCenter }

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState(), onNormal = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState(), onHover = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public int fontSize;
		public TextAnchor alignment;
		public Vector2 contentOffset;
		public float fixedWidth, fixedHeight;

		public static GUIStyle none { get { return new GUIStyle(); } }

		/// <summary>
		/// This gives a fresh style that carries only the name. Unity takes the style of that name
		/// from the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			// A name that is missing here creates and keeps a new style. Unity's GetStyle does not
			// add styles to the skin.
			if (!styles.ContainsKey(styleName))
				styles[styleName] = new GUIStyle { name = styleName };
			return styles[styleName];
		}
	}

	public class GUIContent
	{
		public string text = string.Empty, tooltip = string.Empty;
		public GUIContent() { }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public enum FocusType { Passive }

	public static class GUIUtility
	{
		static int lastId;
		/// <summary>
		/// IDs here keep growing from pass to pass. Unity hands them out per event, so the same
		/// call order gets the same IDs each time.
		/// </summary>
		public static int GetControlID(FocusType focus) { return ++lastId; }
	}

	public class Event
	{
		public static Event current = new Event();
		public Vector2 mousePosition;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal class Drawn
		{
			public int control = -1;
			public string kind, text, image, style;
			public bool? on;
			public bool disabled;
			public Rect rect;

			public override string ToString()
			{
				string s = control >= 0 ? "[" + control + "] " : "    ";
				s += kind + (on.HasValue ? (on.Value ? " on" : " off") : "") + (disabled ? " disabled" : "");
				s += image != null ? " " + image + " at " + rect.x + "," + rect.y : " \"" + text + "\"";
				return style == "" ? s : s + " (" + style + ")";
			}
		}

		internal static List<Drawn> pass = new List<Drawn>(), lastPass = new List<Drawn>();
		internal static int clickAt = -1, hoverAt = -1;
		static readonly Stack<Rect> containers = new Stack<Rect>();

		public static bool enabled = true;
		public static string tooltip = string.Empty;

		internal static void BeginPass()
		{
			pass = new List<Drawn>();
			tooltip = string.Empty;
		}

		internal static void BeginCall()
		{
			enabled = true;
			containers.Clear();
			containers.Push(new Rect(0, 0, Screen.width, Screen.height));
		}

		internal static void EndPass()
		{
			lastPass = pass;
			clickAt = hoverAt = -1;
		}

		internal static Rect Place(Rect r)
		{
			Rect c = containers.Peek();
			return new Rect(c.x + r.x, c.y + r.y, r.width, r.height);
		}

		internal static Rect Current { get { return containers.Peek(); } }
		internal static void Push(Rect absolute) { containers.Push(absolute); }
		internal static void Pop() { if (containers.Count > 1) containers.Pop(); }

		internal static void Show(string kind, string text, Texture image, GUIStyle style, Rect absolute)
		{
			pass.Add(new Drawn { kind = kind, text = text, image = image == null ? null : image.name, style = style == null ? "" : style.name, rect = absolute });
		}

		/// <summary>Records a control and says whether the host clicked it in this pass.</summary>
		internal static bool Control(string kind, string text, string tip, bool? on, GUIStyle style, Rect absolute)
		{
			var d = new Drawn { control = pass.Count(x => x.control >= 0), kind = kind, text = text, on = on, disabled = !enabled, style = style == null ? "" : style.name, rect = absolute };
			pass.Add(d);
			if (d.control == hoverAt)
			{
				tooltip = tip;
				Event.current.mousePosition = new Vector2(absolute.x + absolute.width / 2, absolute.y + absolute.height / 2);
			}
			return d.control == clickAt && enabled;
		}

		public static void Label(Rect r, string text, GUIStyle style) { Show("label", text, null, style, Place(r)); }
		public static void Label(Rect r, Texture image) { Show("image", null, image, null, Place(r)); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Show("image", null, image, style, Place(r)); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Show("box", null, image, style, Place(r)); }

		public static bool Button(Rect r, GUIContent content, GUIStyle style)
		{
			return Control("button", content.text, content.tooltip, null, style, Place(r));
		}

		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, new GUIContent(text, ""), style); }

		public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style)
		{
			return Control("toggle", content.text, content.tooltip, value, style, Place(r)) ? !value : value;
		}

		public static void BeginGroup(Rect r) { Push(Place(r)); }

		public static void BeginGroup(Rect r, Texture image)
		{
			Label(r, image);
			BeginGroup(r);
		}

		public static void BeginGroup(Rect r, string text, GUIStyle style)
		{
			Label(r, text, style);
			BeginGroup(r);
		}

		public static void EndGroup() { Pop(); }

		/// <summary>
		/// The title content and the style are ignored, and nothing is recorded for the window
		/// itself. Unity draws the window's background and title from them.
		/// </summary>
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style)
		{
			BeginGroup(r);
			func(id);
			EndGroup();
			return r;
		}
	}

	/// <summary>Layout is not computed: a control takes the rectangle of the area it is in.</summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect r) { GUI.BeginGroup(r); }
		/// <summary>
		/// The style is ignored here. Unity draws it as the background of the area.
		/// </summary>
		public static void BeginArea(Rect r, GUIStyle style) { GUI.BeginGroup(r); }
		public static void EndArea() { GUI.EndGroup(); }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }

		public static void Label(string text) { Label(text, null); }
		public static void Label(string text, GUIStyle style) { GUI.Show("label", text, null, style, GUI.Current); }

		public static bool Button(GUIContent content, GUIStyle style)
		{
			return GUI.Control("button", content.text, content.tooltip, null, style, GUI.Current);
		}

		public static bool Toggle(bool value, string text, GUIStyle style) { return Toggle(value, new GUIContent(text, ""), style); }

		public static bool Toggle(bool value, GUIContent content, GUIStyle style)
		{
			return GUI.Control("toggle", content.text, content.tooltip, value, style, GUI.Current) ? !value : value;
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style)
		{
			int chosen = selected;
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Control("toggle", texts[i], "", i == selected, style, GUI.Current))
					chosen = i;
			return chosen;
		}
	}
}
