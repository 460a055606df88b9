/*
 * Relays the slow pickup's start and end: the start counts toward MORNING_RUSH, begins the looping
 * slow sound and dispatches OnPowerUpSlowSignal, and the end stops that same loop.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse {
	public class PowerUpSlowMediator : Mediator
	{
		[Inject]
		public PowerUpSlowView view {
			get;
			set;
		}

		[Inject]
		public OnPowerUpSlowSignal onSlowPowerUp {
			get;
			set;
		}

		[Inject]
		public OnPlayLoopSFXSignal playSFX {
			get;
			set;
		}

		[Inject]
		public OnStopLoopSFXSignal stopSFX {
			get;
			set;
		}

		[Inject]
		public IAchievementManager achievementManager { get; set; }

		public override void OnRegister ()
		{
			view.onSlowPowerUp.AddListener (OnSlowPowerUp);
			view.onEndSlowPowerUp.AddListener (OnEndSlowPowerUp);
		}

		public override void OnRemove ()
		{
			view.onSlowPowerUp.RemoveListener (OnSlowPowerUp);
			view.onEndSlowPowerUp.RemoveListener (OnEndSlowPowerUp);
		}

		void OnSlowPowerUp ()
		{
			achievementManager.UpdateAchievements (AchievementType.MORNING_RUSH, 1);
			playSFX.Dispatch (LOOP_SFX_TYPE.SLOW);
			onSlowPowerUp.Dispatch ();
		}

		void OnEndSlowPowerUp ()
		{
			// Play and stop use the same LOOP_SFX_TYPE.SLOW key, so the loop stopped here is the
			// one OnSlowPowerUp started.
			stopSFX.Dispatch (LOOP_SFX_TYPE.SLOW);
		}
	}
}
