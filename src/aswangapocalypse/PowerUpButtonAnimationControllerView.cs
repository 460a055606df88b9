/*
 * Drives the super button's Animator flags: a cooldown blocks state checks, and outside a cooldown
 * exactly one of "isFullWithCoin" or "isFullButNoCoin" is set, depending on whether coins reach
 * superCoinValue.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace aswangapocalypse {
	public class PowerUpButtonAnimationControllerView : View {

		IPlayer player;
		Animator anim;

		public Signal onFinishCoolDown = new Signal();

		public void Init(IPlayer player)
		{
			this.player = player;
			anim = GetComponent<Animator> ();
		}

		public void OnEndCoolDown ()
		{
			// The cooldown flag must clear before OnCheckSuper, which returns early while it is
			// set.
			anim.SetBool ("isCoolingDown", false);
			OnCheckSuper ();
			onFinishCoolDown.Dispatch ();
		}

		public void OnCheckSuper ()
		{
			if (anim.GetBool ("isCoolingDown")) {
				return;
			}

			if (player.coins >= Player.superCoinValue) {
				anim.SetBool ("isFullButNoCoin", false);
				anim.SetBool ("isFullWithCoin", true);
			} else {
				anim.SetBool ("isFullWithCoin", false);
				anim.SetBool ("isFullButNoCoin", true);
			}
		}

		public void StartCoolDown ()
		{
			anim.SetBool ("isCoolingDown", true);
			anim.SetBool ("isFullButNoCoin", false);
			anim.SetBool ("isFullWithCoin", false);
		}
	}
}
