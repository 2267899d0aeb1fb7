// Stand-in for the Unity 4 engine's immediate-mode GUI. Nothing is drawn: each OnGUI pass records
// what would be drawn (texture, label text, button, text field) with its screen rect and turn, for
// the host to read. A button is pressed by the host's click of that frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter }
	public enum TextClipping { Clip }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(),
			active = new GUIStyleState(), focused = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public TextClipping clipping;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), scrollView = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	/// <summary>One thing an OnGUI pass drew: kind is "texture", "label", "button" or "textfield".</summary>
	public class GUIRecord
	{
		public string kind;
		public Rect rect;
		public string text;
		public Texture texture;
		public float angle;
		public override string ToString() { return kind + " " + rect + " " + (text ?? (texture != null ? texture.name : "")); }
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color contentColor = Color.white;
		internal static List<GUIRecord> drawn = new List<GUIRecord>();
		internal static Stack<Vector2> offsets = new Stack<Vector2>();
		internal static float angle;
		internal static Vector2? click;
		internal static string typed;

		internal static void BeginPass()
		{
			offsets.Clear();
			offsets.Push(Vector2.zero);
			angle = 0;
		}

		internal static Rect Place(Rect r)
		{
			Vector2 o = offsets.Peek();
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		internal static GUIRecord Record(string kind, Rect r, string text, Texture texture)
		{
			GUIRecord rec = new GUIRecord { kind = kind, rect = Place(r), text = text, texture = texture, angle = angle };
			drawn.Add(rec);
			return rec;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, image); }
		public static void Label(Rect position, string text) { Record("label", position, text, null); }

		public static bool Button(Rect position, string text)
		{
			GUIRecord rec = Record("button", position, text, null);
			if (click == null || !rec.rect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed != null)
			{
				foreach (char c in typed)
					text = c == '\b' ? (text.Length > 0 ? text.Substring(0, text.Length - 1) : text) : text + c;
				typed = null;
			}
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("textfield", position, text, null);
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			Rect r = Place(position);
			offsets.Push(new Vector2(r.x, r.y));
		}
		public static void EndGroup() { offsets.Pop(); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Rect r = Place(position);
			offsets.Push(new Vector2(r.x - scrollPosition.x, r.y - scrollPosition.y));
			return scrollPosition;
		}
		public static void EndScrollView() { offsets.Pop(); }
	}

	public static class GUIUtility
	{
		/// <summary>Turns what is drawn after it; the record keeps the summed angle.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) { GUI.angle += angle; }
	}

	/// <summary>Lays labels out top to bottom, 20 px a line, inside the area.</summary>
	public static class GUILayout
	{
		static Rect area;
		static float cursor;

		public static void BeginArea(Rect screenRect) { area = screenRect; cursor = 0; }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void Space(float pixels) { cursor += pixels; }
		public static void Label(string text)
		{
			GUI.Record("label", new Rect(area.x, area.y + cursor, area.width, 20), text, null);
			cursor += 20;
		}
	}
}
