/*
 * Links one bullet view to game-wide signals: the data-update and save signals make the bullet
 * reload or store its tuning values, and both game-over signals end it through KillMe. Listeners
 * are added in OnRegister before view.Init runs and are removed in OnRemove, so a destroyed bullet
 * stops receiving them.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class BulletMediator : Mediator 
	{
		[Inject] public BulletView view {get;set;}

		[Inject] public OnHitPlayerSignal playerHit { get; set; }
		[Inject] public OnPowerUpExplosionSignal onExplosionPowerUp { get; set; }
		[Inject] public OnUpdateGameDataSignal onUpdateGameDataSignal { get; set; }
		[Inject] public OnSaveGameDataSignal onSaveGameDataSignal { get; set; }
		[Inject] public OnGameOverSignal gameOverSignal{ get; set; }
		[Inject] public OnFinalGameOverSignal finalGameOverSignal { get; set; }


		public override void OnRegister()
		{
			onUpdateGameDataSignal.AddListener ( OnUpdateGameData );
			onSaveGameDataSignal.AddListener ( OnSaveGameData );
			gameOverSignal.AddListener( OnGameOver );
			finalGameOverSignal.AddListener( OnFinalGameOver );
			
			view.Init();

		}

		public override void OnRemove()
		{
			onUpdateGameDataSignal.RemoveListener ( OnUpdateGameData );
			onSaveGameDataSignal.RemoveListener ( OnSaveGameData );
			gameOverSignal.RemoveListener( OnGameOver );
			finalGameOverSignal.RemoveListener( OnFinalGameOver );
		}
		

	
		void HitPlayer()
		{
			Destroy(  this.gameObject );
		}

		void OnUpdateGameData()
		{
			view.GetGameData();
		}

		void OnSaveGameData()
		{
			view.SaveGameData();
		}

		/// <summary>
		/// The game-over signal's int argument is ignored, so this handler reacts exactly like the
		/// final game over.
		/// </summary>
		void OnGameOver( int whatever )
		{
			view.KillMe();
		}

		void OnFinalGameOver()
		{
			view.KillMe();
		}
	}
}
