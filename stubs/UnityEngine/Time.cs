// Stand-in for Unity's Time, Screen and Input (engine stand-in): a fixed step per frame, a fixed screen,
// and input that the host sets through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get { return (float)Engine.timeSinceLevelLoad; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1280 by 720 here, unlike Unity, which reports the current screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		internal static readonly HashSet<int> buttonsNext = new HashSet<int>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>();

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }

		public static float GetAxis(string axisName)
		{
			float v;
			// An unknown axis gives 0 here; Unity reports an error for an axis that is not set up.
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

		internal static void BeginFrame()
		{
			keysDown.UnionWith(keysNext);
			keysNext.Clear();
			buttonsDown.UnionWith(buttonsNext);
			buttonsNext.Clear();
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
		}

		internal static void Reset()
		{
			axes.Clear();
			keysNext.Clear();
			buttonsNext.Clear();
			keysDown.Clear();
			buttonsDown.Clear();
			acceleration = Vector3.zero;
			mousePosition = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		Escape,
		A,
		D,
		S,
		W
	}
}
