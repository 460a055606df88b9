// Stand-in for Unity's Color and Rect (engine stand-in): plain value types.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
	}

	// Only an argument of GUI.Button, where nothing is drawn.
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}
}
