/*
 * Drives the menu character's animator with a random choice every two seconds while the object
 * stays active. Each choice either sets isHit, switches isMovingLeft on or off, or sets
 * isNearEnemies.
 */
using UnityEngine;
using System.Collections;

namespace aswangapocalypse
{
	public class PlayerMainMenu : MonoBehaviour
	{
		Animator animator;

		void Start ()
		{
			animator = GetComponentInChildren<Animator> ();
			StartCoroutine (AnimationRandomizer ());
		}

		IEnumerator AnimationRandomizer ()
		{
			while (gameObject.activeSelf) {	
				// The integer overload of Random.Range excludes its upper bound, so this yields 0
				// to 3.
				int randInt = Random.Range (0, 4);

				switch (randInt) {
				case 0:
					animator.SetBool ("isHit", true);
					break;
				case 1:
					animator.SetBool ("isMovingLeft", true);
					break;
				case 2:
					animator.SetBool ("isMovingLeft", false);
					break;
				case 3:
					animator.SetBool ("isNearEnemies", true);
					break;
				}
				yield return new WaitForSeconds (2);

			}
		}
	}
}
