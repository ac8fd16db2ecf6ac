// Stand-ins for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin): nothing is drawn; GUI.Button
// answers true when the host's mouse press of this frame falls inside its rect (GUI coordinates, origin
// top-left) and the labels and button rects of the last frame are kept for the host's `show` and `click`.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { name = other.name; font = other.font; fontSize = other.fontSize; wordWrap = other.wordWrap; normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background }; }
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		static readonly List<string> s_Labels = new List<string>(), s_LastLabels = new List<string>();
		static readonly Dictionary<string, Rect> s_Buttons = new Dictionary<string, Rect>(), s_LastButtons = new Dictionary<string, Rect>();
		public static GUISkin skin;
		public static Color color = Color.white;

		/// <summary>The texts the GUI showed in the last frame (labels and buttons).</summary>
		public static IList<string> LastFrameTexts { get { return s_LastLabels.AsReadOnly(); } }

		/// <summary>Where the button with that text was in the last frame (GUI coordinates).</summary>
		public static bool LastFrameButton(string text, out Rect position) { return s_LastButtons.TryGetValue(text, out position); }

		internal static void Reset() { s_Labels.Clear(); s_LastLabels.Clear(); s_Buttons.Clear(); s_LastButtons.Clear(); }
		internal static void BeginFrame() { s_Labels.Clear(); s_Buttons.Clear(); }
		internal static void EndFrame() { s_LastLabels.Clear(); s_LastLabels.AddRange(s_Labels); s_LastButtons.Clear(); foreach (KeyValuePair<string, Rect> b in s_Buttons) s_LastButtons[b.Key] = b.Value; }

		public static void Label(Rect position, string text) { s_Labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { s_Labels.Add(text); }
		public static void Label(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			s_Labels.Add("[" + text + "]");
			s_Buttons[text] = position;
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return position.Contains(p);
		}
	}
}
