// Stand-in for Unity's immediate-mode GUI and GUILayout (engine stand-in): nothing is drawn; each call is
// written to the pass list that Engine.LastGuiPass shows, and Button returns true when the host pressed its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		internal static List<string> lastPass = new List<string>();
		static List<string> pass = new List<string>();
		static int textFields;

		public static bool Button(Rect position, string text)
		{
			return DrawButton(text);
		}

		internal static bool DrawButton(string text)
		{
			pass.Add("[Button] " + text);
			return pressed.Remove(text);
		}

		internal static void Draw(string line)
		{
			pass.Add(line);
		}

		internal static string DrawTextField(string text)
		{
			string value;
			if (typed.TryGetValue(textFields, out value))
			{
				typed.Remove(textFields);
				text = value;
			}
			textFields++;
			pass.Add("[TextField] " + text);
			return text;
		}

		internal static void BeginPass()
		{
			pass = new List<string>();
			textFields = 0;
		}

		internal static void EndPass()
		{
			lastPass = pass;
			pressed.Clear();
			typed.Clear();
		}

		internal static void Reset()
		{
			pressed.Clear();
			typed.Clear();
			lastPass = new List<string>();
			pass = new List<string>();
		}
	}

	public sealed class GUILayoutOption
	{
		internal readonly float width;

		internal GUILayoutOption(float width) { this.width = width; }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.DrawButton(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.DrawTextField(text); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
	}
}
