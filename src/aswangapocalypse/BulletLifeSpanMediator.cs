/*
 * Connects a bullet's lifespan view to the power-up explosion signal: while registered, each
 * explosion plays the explode sound and then destroys the bullet with its smoke.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class BulletLifeSpanMediator : Mediator 
	{
		[Inject] public BulletLifeSpanView view {get;set;}

		[Inject] public OnPowerUpExplosionSignal onExplosionPowerUp { get; set; }
		[Inject] public OnPlaySFXSignal playSFX{get;set;}


		public override void OnRegister()
		{
			this.view.Init();
			onExplosionPowerUp.AddListener( OnDestroyByUsingPowerUp );
		}

		public override void OnRemove()
		{
			// Unsubscribing on removal stops the signal from calling into a destroyed view.
			onExplosionPowerUp.RemoveListener( OnDestroyByUsingPowerUp );
		}

		void OnDestroyByUsingPowerUp()
		{
			playSFX.Dispatch(SFX_TYPE.EXPLODE);
			view.DesytroyBullet();
		}
	}
}
