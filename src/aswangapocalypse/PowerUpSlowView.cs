/*
 * A slow-motion pickup. When a living player touches it, the global speed factor is halved for a
 * fixed time and a fog is shown at the origin of its parent. The pickup hides itself until the
 * effect ends, and then it destroys itself. The static fields are shared by every instance, so
 * isBeingUsed lets only one slow effect run at a time.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.mediation.api;
using strange.extensions.signal.impl;
using UnityEngine; 

namespace aswangapocalypse
{
	public class PowerUpSlowView : View, IPowerUp {
		/// <summary>
		/// Static and shared by all slow pickups. It is incremented on each use and is not reset
		/// anywhere in this class.
		/// </summary>
		public  static int countPerRound;
		public static bool isBeingUsed;
		public static float lifeSpan = 10.0f;
		public static float powerUpSlowEffectiveTime = 10.0f;
		private bool setOnce;

		public GameObject animatedObject;
		public GameObject getEffect;
		public GameObject fog;
		public Signal onSlowPowerUp = new Signal();
		public Signal onEndSlowPowerUp = new Signal();

		private void InstantiateEffect() {
			var effect = Instantiate(getEffect);
			effect.transform.parent = this.transform.parent;
			effect.transform.localPosition = this.transform.localPosition;
			effect.transform.localScale = Vector3.one * 60f;
		}

		void Start () {
			base.Start();
			fog.SetActive(false);
			Debug.Log("INSTANTIATE SLOW POWER UP");
			this.GetComponentInChildren<PowerUpLifeSpanAnimator>().lifeSpan = lifeSpan;
		}
		
		public void UsePowerUp() {
			isBeingUsed = true;
			fog.transform.parent.localScale = new Vector3(80, 80, 0f);
			fog.gameObject.SetActive(true);
			if (fog.transform.parent.GetComponent<ForceFollowPlayerForCollision>() != null) {
				fog.transform.parent.GetComponent<ForceFollowPlayerForCollision>().enabled = false;
			}
			fog.transform.parent.localPosition = new Vector3(0, 0, 0f);
			countPerRound++;
			Utilities.speedFactor = 0.5f;
			onSlowPowerUp.Dispatch();
			animatedObject.SetActive(false);
			// Turning off the collider stops further triggers, while the object stays alive to run
			// the coroutine.
			GetComponent<BoxCollider2D>().enabled = false;

			InstantiateEffect();

			StartCoroutine(DelayedEffect());
		}
		
		private void OnTriggerEnter2D(Collider2D col)
		{
			if (col.GetComponent<PlayerView>() != null && !setOnce && col.GetComponent<PlayerView>().player.life > 0){

				// A second pickup touched while a slow is active is simply destroyed, so the
				// effect neither stacks nor restarts its timer.
				if (isBeingUsed) {
					Destroy(this.gameObject);
					return;	
				}
				
				setOnce = true;
				UsePowerUp();
			}
		}
		
		/// <summary>
		/// Runs on this pickup, which must stay alive until the timer ends. With the default of 10
		/// seconds, speed returns to 1 ten seconds after pickup.
		/// </summary>
		private IEnumerator DelayedEffect() {
			yield return new WaitForSeconds(powerUpSlowEffectiveTime);
			Utilities.speedFactor = 1;
			isBeingUsed = false;
			onEndSlowPowerUp.Dispatch();
			Destroy(this.gameObject);
		}

		private IEnumerator FogAnimation() {
			fog.gameObject.SetActive(true);
			var color = fog.GetComponent<SpriteRenderer>().color;
			color.a = 0.2f;
			var adder = 0f;
			var factor = 1f;
			var speed = 0.1f;
			while (gameObject.activeSelf) {
				adder += Time.deltaTime;
				color.a += factor * Time.deltaTime * speed;
				fog.GetComponent<SpriteRenderer>().color = color;
				if (adder >= 0.1f) {
					factor *= -1;
					adder = 0;
				}

				yield return 0;
			}
		}
	}
}
