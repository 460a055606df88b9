using UnityEngine;

namespace aswangapocalypse
{
	/// <summary>
	/// Shared game tuning and the screen and playfield rectangles, in pixel units centred on 0.
	/// </summary>
	public static class Utilities
	{
		public static float speedFactor = 1;
		public static float attackRateFactor = 1;
		public static float enemyWidth = 128;
		// Extra world extent beyond the screen on each axis, split between both sides.
		public static float panFactorX = 200;
		public static float panFactorY = 200;

		/// <summary>
		/// The screen inset by margin, packed as (xMin, xMax, yMin, yMax) in x, y, z, w.
		/// </summary>
		public static Vector4 GetBoundaryRectInsideScreen(float margin)
		{
			return new Vector4(-Screen.width / 2f + margin, Screen.width / 2f - margin,
				-Screen.height / 2f + margin, Screen.height / 2f - margin);
		}

		/// <summary>
		/// The panned playfield inset by xMargin and yMargin, packed like GetBoundaryRectInsideScreen.
		/// </summary>
		public static Vector4 GetBoundaryRectInsideGame2params(float xMargin, float yMargin)
		{
			float x = (Screen.width + panFactorX) / 2 - xMargin;
			float y = (Screen.height + panFactorY) / 2 - yMargin;
			return new Vector4(-x, x, -y, y);
		}

		public static Vector3 RandomizePositionOutOfScreen(float offset)
		{
			// One sign flips both axes together, so positions fall only in the upper-right or
			// lower-left region, never in the other two corners.
			float mul = Random.Range(0, 2) == 0 ? -1 : 1;
			return new Vector3(Random.Range(Screen.width/2, Screen.width/2 + offset) * mul,
				Random.Range(Screen.height/2, Screen.height/2 + offset) * mul, 0);
		}

		/// <summary>
		/// Sets the colour of every sprite on go and its children.
		/// </summary>
		public static void ChangeColor(GameObject go, Color c)
		{
			foreach (SpriteRenderer sr in go.GetComponentsInChildren<SpriteRenderer>())
				sr.color = c;
		}
	}
}
