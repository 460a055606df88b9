// Stand-in for Unity's Mathf and Random (engine stand-in). Random is seeded again by Engine.Reset.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
	}

	public static class Random
	{
		static System.Random source = new System.Random(1);

		internal static void Seed(int seed) { source = new System.Random(seed); }

		// min inclusive, max exclusive (min when max <= min), as in Unity
		public static int Range(int min, int max)
		{
			return max <= min ? min : source.Next(min, max);
		}

		// both ends inclusive
		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}
	}
}
