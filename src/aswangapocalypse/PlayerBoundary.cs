/*
 * Clamps the object's local position on each physics step to a rectangle computed once in Awake by
 * a helper called with 128 and 256. Deactivate stops the clamping and Activate resumes it.
 */
using UnityEngine;

namespace aswangapocalypse
{
	public class PlayerBoundary : MonoBehaviour
	{
		//local boundary
		public float panMinX;
		public float panMaxX;
		public float panMinY;
		public float panMaxY;

		public float xMin;
		public float xMax;
		public float yMin;
		public float yMax;

		public float offset;
		Vector4 boundary;

		bool isActive = true;

		void Awake ()
		{
			// The Vector4 packs the bounds as x = min X, y = max X, z = min Y and w = max Y; the
			// pan fields receive the same values.
			boundary = Utilities.GetBoundaryRectInsideGame2params (128, 256);
			xMin = boundary.x;
			xMax = boundary.y;
			yMin = boundary.z;
			yMax = boundary.w;

			panMinX = boundary.x;
			panMaxX = boundary.y;
			panMinY = boundary.z;
			panMaxY = boundary.w;
		}

		void FixedUpdate ()
		{
			if (!isActive) {
				return;
			}
			transform.localPosition = new Vector2 (Mathf.Clamp (transform.localPosition.x, xMin, xMax), 
				Mathf.Clamp (transform.localPosition.y, yMin, yMax));
		}

		public void Deactivate ()
		{
			isActive = false;
		}

		public void Activate ()
		{
			isActive = true;
		}
	}
}
