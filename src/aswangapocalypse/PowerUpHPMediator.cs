/*
 * Handles HP pickups: the view's pickup signal brings an achievement step, a sound, a global
 * OnPowerUpHPSignal with the count, and destruction of this GameObject; a revive re-dispatches
 * that signal with MAX_LIFE.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse {
	public class PowerUpHPMediator : Mediator
	{
		[Inject]
		public PowerUpHPView view {
			get;
			set;
		}

		[Inject]
		public OnPowerUpHPSignal onHpPowerUp {
			get;
			set;
		}

		[Inject]
		public OnPlaySFXSignal playSFX {
			get;
			set;
		}

		[Inject]
		public OnRessurectSignal ressurectSignal {
			get;
			set;
		}

		[Inject]
		public IAchievementManager achievementManager { get; set; }

		public override void OnRegister ()
		{
			view.onHpPowerUp.AddListener (OnHPPowerUp);
			ressurectSignal.AddListener (OnRessurect);
		}

		public override void OnRemove ()
		{
			view.onHpPowerUp.RemoveListener (OnHPPowerUp);
			ressurectSignal.RemoveListener (OnRessurect);
		}

		void OnHPPowerUp (int count)
		{
			achievementManager.UpdateAchievements (AchievementType.A_GAMERS_LIFE, 1);
			playSFX.Dispatch (SFX_TYPE.GET_HP_UP);
			onHpPowerUp.Dispatch (count);
			GameObject.Destroy (gameObject);
		}

		void OnRessurect(bool isFromAds)
		{
			
			// MAX_LIFE is cast to int, for example 6 with the extra-HP item; every registered HP
			// mediator dispatches once per revive.
			onHpPowerUp.Dispatch ((int)Player.MAX_LIFE);	
		}
	}
}
