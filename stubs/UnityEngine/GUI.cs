// Stand-in for Unity's immediate-mode GUI and GUILayout (engine stand-in): nothing is drawn; each call is
// written to the pass list that Engine.LastGuiPass shows, Button returns true when the host pressed that label's
// Nth button of the pass, and TextField returns its text unchanged (the host types into the field behind it).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		internal static List<string> lastPass = new List<string>();
		static List<string> pass = new List<string>();

		public static bool Button(Rect position, string text)
		{
			return DrawButton(text);
		}

		// A button pressed as "label#N" is the Nth drawn with that label in the pass.
		internal static bool DrawButton(string text)
		{
			pass.Add("[Button] " + text);
			return pressed.Remove(text + "#" + pass.FindAll(delegate(string line) { return line == "[Button] " + text; }).Count);
		}

		internal static void Draw(string line)
		{
			pass.Add(line);
		}

		internal static void BeginPass()
		{
			pass = new List<string>();
		}

		internal static void EndPass()
		{
			lastPass = pass;
			pressed.Clear();
		}

		internal static void Reset()
		{
			pressed.Clear();
			lastPass = new List<string>();
			pass = new List<string>();
		}
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.DrawButton(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { GUI.Draw("[TextField] " + text); return text; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}
}
