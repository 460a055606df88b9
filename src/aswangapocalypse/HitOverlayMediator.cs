/*
 * Whenever the player-hit signal fires, plays the hit overlay effect and ignores the float
 * argument; the listener exists from OnRegister until OnRemove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class HitOverlayMediator : Mediator 
	{
		[Inject] public HitOverlayView view {get;set;}

		[Inject] public OnHitPlayerSignal playerHit { get; set; }

		public override void OnRegister()
		{
			playerHit.AddListener( HitPlayer );
		}

		public override void OnRemove()
		{
			playerHit.RemoveListener( HitPlayer );
		}

		void HitPlayer( float whatever )
		{
			view.PlayHitEffect();
		}
	}
}
