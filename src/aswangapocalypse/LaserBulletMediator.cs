/*
 * Relays the laser view's shoot signal to the global sound-effect signal, so a firing laser plays
 * the sound it names. The mediator also listens to the game data update and save signals, but both
 * handlers are empty. All three listeners are added in OnRegister and removed in OnRemove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class LaserBulletMediator : Mediator 
	{
		[Inject] public LaserBulletView view {get;set;}

		[Inject] public OnHitPlayerSignal playerHit { get; set; }
		[Inject] public OnPowerUpExplosionSignal onExplosionPowerUp { get; set; }
		[Inject] public OnUpdateGameDataSignal onUpdateGameDataSignal { get; set; }
		[Inject] public OnSaveGameDataSignal onSaveGameDataSignal { get; set; }
		[Inject] public OnPlaySFXSignal playSfx {get;set;}

		public override void OnRegister()
		{
			onUpdateGameDataSignal.AddListener ( OnUpdateGameData );
			onSaveGameDataSignal.AddListener ( OnSaveGameData );
			view.onShootSignal.AddListener( OnShootLaser );
		}

		public override void OnRemove()
		{
			onUpdateGameDataSignal.RemoveListener ( OnUpdateGameData );
			onSaveGameDataSignal.RemoveListener ( OnSaveGameData );
			view.onShootSignal.RemoveListener( OnShootLaser );
		}
		

	
		void HitPlayer()
		{
			Destroy(  this.gameObject );
		}

		void OnUpdateGameData()
		{
		}

		void OnSaveGameData()
		{
		}

		void OnShootLaser( SFX_TYPE sfx )
		{
			playSfx.Dispatch( sfx );
		}
	}
}
