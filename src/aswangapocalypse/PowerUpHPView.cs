/*
 * An HP pickup: when a living player with life above zero touches it, it counts the pickup, spawns
 * an effect and sends a heal amount of 1 to its mediator.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace aswangapocalypse {
	public class PowerUpHPView : View , IPowerUp
	{
		public static int countPerRound;

		public static float lifeSpan = 10;

		[HideInInspector]
		public Signal<int> onHpPowerUp = new Signal<int>();

		public GameObject getEffect;

		private bool setOnce;

		void InstantiateEffect()
		{
			// instantiate effect
			var effect = GameObject.Instantiate (getEffect);
			effect.transform.parent = transform.parent;
			effect.transform.localPosition = transform.localPosition;
			// The effect sits beside the pickup under the same parent at its local position,
			// scaled up 60 times.
			effect.transform.localScale = Vector3.one * 60;
		}

		void Start ()
		{
			base.Start ();
			Debug.Log ("INSTANTIATE HP POWER UP");
			// All HP pickups take their countdown from the shared static lifeSpan, which starts at
			// 10.
			GetComponentInChildren<PowerUpLifeSpanAnimator> ().lifeSpan = lifeSpan;
		}

		public void UsePowerUp()
		{
			countPerRound++;
			InstantiateEffect ();
			onHpPowerUp.Dispatch (1);
		}

		void OnTriggerEnter2D (Collider2D col)
		{
			if (col.GetComponent<PlayerView> () != null) {
				// Dead players, or those at 0 life, do not collect health; setOnce stops repeat
				// triggers before the pickup is removed.
				if (!setOnce && col.GetComponent<PlayerView> ().player.life > 0&&col.GetComponent<PlayerView>().player.isDead==false) {
					setOnce = true;
					UsePowerUp ();
				}
			}

		
		}
	}
}
