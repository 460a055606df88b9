/*
 * Answers the explosion pickup's view signal by playing the bomb pickup sound and counting one
 * step toward the DEMOLITION_TIME achievement.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse {
	public class PowerUpExplosionMediator : Mediator
	{
		[Inject]
		public PowerUpExplosionView view {
			get;
			set;
		}

		[Inject]
		public OnPowerUpExplosionSignal onExplosionPowerUp {
			get;
			set;
		}

		[Inject]
		public OnPlaySFXSignal playSFX {
			get;
			set;
		}

		[Inject]
		public IAchievementManager achievementManager { get; set; }

		public override void OnRegister ()
		{
			view.onExplosionPowerUp.AddListener (OnExplosionPowerUp);
		}

		public override void OnRemove ()
		{
			view.onExplosionPowerUp.RemoveListener (OnExplosionPowerUp);
		}

		/// <summary>
		/// Each dispatch from the view adds exactly 1 to the achievement.
		/// </summary>
		void OnExplosionPowerUp ()
		{
			playSFX.Dispatch (SFX_TYPE.GET_BOMB_UP);
			achievementManager.UpdateAchievements (AchievementType.DEMOLITION_TIME, 1);
		}
	}
}
