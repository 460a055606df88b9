/*
 * A trigger area that kills any BulletView entering it and zeroes the lifespan on a
 * BallsCollider's child BulletLifeSpanView; PlayerView's wardrobe bonuses set the static
 * isWholeStage flag.
 */
using UnityEngine;

namespace aswangapocalypse {
	public class CircleColliderForExplosionPowerUp  : MonoBehaviour
	{

		public static bool isWholeStage = false;

		void OnTriggerEnter2D (Collider2D col)
		{
			

			if (col.GetComponent<BulletView> () != null) {
				col.GetComponent<BulletView> ().KillMe ();

			}

			if (col.GetComponent<BallsCollider> () != null) {
				col.GetComponent<BallsCollider> ().GetComponentInChildren<BulletLifeSpanView> ().lifeSpan = 0;
			}
		}
	}
}
