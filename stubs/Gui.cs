// Stand-in for Unity (UnityEngine): immediate-mode GUI. Nothing is painted: each OnGUI pass
// records what it draws, in order, for the host to print, and the host's pending click picks a
// button or toggle. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A style, known by its name.</summary>
	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUILayoutOption
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;

		/// <summary>What the last pass drew, a line a control.</summary>
		public static List<string> drawn = new List<string>();

		/// <summary>The host's pending click: text prefix or style, and which match (1 for the first).</summary>
		public static string clickText;
		public static int clickIndex = 1;

		/// <summary>What the pending click clicked, or null.</summary>
		public static string clicked;
		static int matches;

		internal static void BeginPass()
		{
			drawn.Clear();
			matches = 0;
		}

		internal static void BeginBehaviour() { enabled = true; }

		internal static string Describe(string kind, string text, GUIStyle style)
		{
			return kind + " \"" + (text ?? string.Empty).Replace("\n", " ").Trim() + "\" " + style.name + (enabled ? string.Empty : " disabled");
		}

		internal static void Draw(string kind, string text, GUIStyle style) { drawn.Add(Describe(kind, text, style)); }

		/// <summary>Records a button or toggle and tells whether the pending click names it.</summary>
		internal static bool Press(string kind, string text, GUIStyle style, string state)
		{
			string line = Describe(kind, text, style);
			bool hit = false;
			if (enabled && clickText != null && clicked == null)
			{
				string shown = (text ?? string.Empty).Replace("\n", " ").Trim();
				if (shown.StartsWith(clickText, StringComparison.OrdinalIgnoreCase) || string.Equals(style.name, clickText, StringComparison.OrdinalIgnoreCase))
				{
					matches++;
					hit = matches == clickIndex;
					if (hit) { clicked = line; }
				}
			}
			drawn.Add(line + state);
			return hit;
		}

		public static void Label(Rect position, string text) { Label(position, text, "label"); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", text, style); }

		public static void Box(Rect position, string text) { Box(position, text, "box"); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", text, style); }

		public static bool Button(Rect position, string text) { return Button(position, text, "button"); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Press("Button", text, style, string.Empty); }

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			return Press("Toggle", text, style, value ? " on" : " off") ? !value : value;
		}

		public static void DrawTexture(Rect position, Texture image) { drawn.Add("Texture " + (image != null ? image.name : "none")); }

		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(new Rect(), text, style); }

		public static void Box(string text, params GUILayoutOption[] options) { GUI.Box(new Rect(), text); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Box(new Rect(), text, style); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }

		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Toggle(new Rect(), value, text, style); }

		/// <summary>Records the title, then calls the window's function at once.</summary>
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
		{
			GUI.Draw("Window", text, "window");
			func(id);
			return screenRect;
		}

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
	}

	public static class GUILayoutUtility
	{
		public static Rect GetLastRect() { return new Rect(); }
	}
}
