/*
 * An explosion pickup: the first touch by a living player disables its box collider, switches on a
 * circle collider object, spawns an effect and signals the mediator. A coroutine then fades the
 * circle's sprite and destroys the pickup; static fields hold the shared lifespan and count the
 * pickups used per round.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace aswangapocalypse {

	public class PowerUpExplosionView : View , IPowerUp
	{

		public static int countPerRound;

		public GameObject CircleCollider;

		public static float lifeSpan = 10;

		public GameObject animatedBomb;

		[HideInInspector]
		public Signal onExplosionPowerUp = new Signal();

		public GameObject getEffect;

		private bool collideOnce = false;
		void InstantiateEffect()
		{
			// instantiate effect
			var effect = GameObject.Instantiate (getEffect);
			effect.transform.parent = transform.parent;
			effect.transform.localPosition = transform.localPosition;
			effect.transform.localScale = Vector3.one * 60;
		}

		void Start ()
		{
			base.Start ();
			Debug.Log ("INSTANTIATE EXPLOSION POWER UP");
			GetComponentInChildren<PowerUpLifeSpanAnimator> ().lifeSpan = lifeSpan;
		}

		public void UsePowerUp()
		{
			onExplosionPowerUp.Dispatch ();
		}

		void OnTriggerEnter2D (Collider2D col)
		{
			
			if (col.GetComponent<PlayerView> () != null) {
				// collideOnce stops repeat triggers, since the object stays alive during the fade.
				if (!collideOnce && col.GetComponent<PlayerView> ().player.life > 0) {
					collideOnce = true;
					CircleColliderActivate ();
				}
			
			}

		}

		void CircleColliderActivate()
		{
			GetComponent<BoxCollider2D> ().enabled = false;

			CircleCollider.SetActive (true);

			StartCoroutine (KillTimer ());

			InstantiateEffect ();
			onExplosionPowerUp.Dispatch ();


			countPerRound++;
			animatedBomb.SetActive (false);
		
		}

		IEnumerator KillTimer()
		{
			var sp = CircleCollider.GetComponentInChildren<SpriteRenderer> ();

			var color = Color.white;
			float time = 0;
			
			// Alpha starts at 1 and drops by deltaTime each frame, so the fade takes about one
			// second at any frame rate before the whole pickup is destroyed.
			while (color.a >= 0) {
				color.a -= Time.deltaTime;
				sp.color = color;
				time += Time.deltaTime;

				yield return 0;
			}

			Destroy (this.gameObject);
		}
	}
}
