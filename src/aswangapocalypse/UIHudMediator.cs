/*
 * Connects the in-game HUD view to the game's signals, in both directions. Game signals such as
 * hits, coins, game over, power-up availability and cooldown end are turned into view updates.
 * View signals such as button presses, score gains and finished achievements are re-dispatched as
 * game signals, saved as achievements or logged as metrics events. OnRegister attaches every
 * handler and then initializes the view, and OnRemove detaches the same set. Game-over handling is
 * delayed through coroutines, and round metrics are read from static per-round counters on the
 * coin and power-up views.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class UIHudMediator : Mediator
	{
		[Inject]
		public UIHudView view { get; set; }

		[Inject]
		public OnHitPlayerSignal playerHit { get; set; }

		[Inject]
		public OnHitMonsterSignal monsterHit { get; set; }

		[Inject]
		public OnGameOverSignal gameOverSignal { get; set; }

		[Inject]
		public OnPowerUpHPSignal onHpPowerUp { get; set; }

		[Inject]
		public OnGetCoinSignal onGetCoin { get; set; }

		[Inject]
		public OnShowAdminToolSignal onShowAdminToolSignal {get; set;}

		[Inject]
		public OnHideAdminToolSignal onHideAdminToolSignal { get; set; }
 
		[Inject]
		public OnAdjustHPFromAdminToolSignal updateHpFromAdminToolSignal {get;set;}

		[Inject]
		public OnStartSuperPowerUp startPowerUp { get; set; }

		[Inject]
		public OnEndSuperPowerUp endPowerUp { get; set; }

		[Inject]
		public OnSuperAvailableSignal superAvailable { get; set; }

		[Inject]
		public OnEndSuperCooldDownSignal endSuperCoolDown { get; set; }

		[Inject]
		public OnRessurectSignal ressurectSignal { get; set; }

		[Inject]
		public OnFinalGameOverSignal finalGameOverSignal { get; set; }

		[Inject]
		public IPlayer player { get; set; }

		[Inject]
		public IWardrobeManager wardrobeManager { get; set; }

		[Inject]
		public OnUpdateHudSignal updateHudSignal { get; set; }

		[Inject]
		public StartGameSignal retryLevel { get; set; }

		[Inject]
		public OnPauseSignal pauseSignal { get; set; }

		[Inject]
		public IGameEventMetricsManager metricsManager { get; set; }

		[Inject]
		public OnShowContinuePageSignal showContinue { get; set; }

		[Inject]
		public OnEndCoolDownSignal endCoolDown { get; set; }

		[Inject]
		public InitialCheckSuperSignal initialCheck { get; set; }

		[Inject]
		public IGameSettings gameSettings { get; set; }

		[Inject]
		public IAchievementManager achivementManager { get; set; }

		[Inject]
		public OnPlaySFXSignal playSFX { get; set; }

		/// <summary>
		/// View.Init is called only after all listeners are attached, so any view signal it raises
		/// already has a handler in place.
		/// </summary>
		public override void OnRegister()
		{
			playerHit.AddListener(HitPlayer);
			monsterHit.AddListener(HitMonster);
			gameOverSignal.AddListener(OnGameOver);
			onHpPowerUp.AddListener(OnHPPowerUp);
			onGetCoin.AddListener(OnGetCoinUpdate);
			endCoolDown.AddListener(OnFinishCoolDownPowerUp);

			view.showAdminTool.AddListener(ShowAdminTool);
			view.endSuper.AddListener(EndPowerUp);
			view.startSuper.AddListener(OnStartPowerUp);
			view.endSuperCoolDown.AddListener(OnEndSuperCoolDown);
			view.ressurectOnceSignal.AddListener (OnClickRessurectButton);
			view.onFinalGameOver.AddListener(OnFinalGameOver);
			view.onPauseSignal.AddListener(OnPause);
			view.onRetry.AddListener(OnRetry);
			view.onGetAchievement.AddListener(OnFinishAchievement);
			view.onShowContinuePage.AddListener(ShowContinuePage);
			view.superInitialCheck.AddListener(InitialPowerUpCheck);
			view.onGoMainMenu.AddListener(OnGoMainMenu);
			view.onGainScore.AddListener(OnGainScore);
			superAvailable.AddListener(OnAvailablePowerUp);
			onHideAdminToolSignal.AddListener(HideAdminTool);
			updateHpFromAdminToolSignal.AddListener(UpdateHPFromAdminTool);
			updateHudSignal.AddListener(UpdateHudSignal);
			view.Init(player, gameSettings, wardrobeManager);
		}

		/// <summary>
		/// Detaching matters most for the injected game signals: if a handler were left on one of
		/// them, that signal would keep calling this mediator after it is removed.
		/// </summary>
		public override void OnRemove()
		{
			monsterHit.RemoveListener(HitMonster);
			playerHit.RemoveListener(HitPlayer);
			gameOverSignal.RemoveListener(OnGameOver);
			onHpPowerUp.RemoveListener(OnHPPowerUp);
			onGetCoin.RemoveListener(OnGetCoinUpdate);
			onHideAdminToolSignal.RemoveListener(HideAdminTool);
			endCoolDown.RemoveListener(OnFinishCoolDownPowerUp);
			view.showAdminTool.RemoveListener(ShowAdminTool);
			view.endSuper.RemoveListener(EndPowerUp);
			view.startSuper.RemoveListener(OnStartPowerUp);
			view.endSuperCoolDown.RemoveListener(OnEndSuperCoolDown);
			view.ressurectOnceSignal.RemoveListener(OnClickRessurectButton);
			view.onFinalGameOver.RemoveListener(OnFinalGameOver);
			view.onPauseSignal.RemoveListener(OnPause);
			view.onRetry.RemoveListener(OnRetry);
			view.onGetAchievement.RemoveListener(OnFinishAchievement);
			view.onShowContinuePage.RemoveListener(ShowContinuePage);
			view.superInitialCheck.RemoveListener(InitialPowerUpCheck);
			view.onGoMainMenu.RemoveListener(OnGoMainMenu);
			view.onGainScore.RemoveListener(OnGainScore);
			superAvailable.RemoveListener(OnAvailablePowerUp);
			updateHpFromAdminToolSignal.RemoveListener(UpdateHPFromAdminTool);
			updateHudSignal.RemoveListener(UpdateHudSignal);
		}

		private void InitialPowerUpCheck()
		{
			initialCheck.Dispatch();
		}

		/// <summary>
		/// Ending the cooldown does two things: it resets the cooldown display and also re-enables
		/// the super button. OnAvailablePowerUp only re-enables the button.
		/// </summary>
		private void OnFinishCoolDownPowerUp()
		{ 
			view.OnFinishSuperCooldown();
			view.EnableSuperUpButton();
		}

		private void ShowContinuePage()
		{
			showContinue.Dispatch();
		}

		/// <summary>
		/// The sound is played first, then achievements are saved. The metric uses the achievement
		/// name as its label with a zero value.
		/// </summary>
		private void OnFinishAchievement(string name)
		{
			playSFX.Dispatch(SFX_TYPE.MISSION_COMPLETE);

			achivementManager.SaveAchievements();
			metricsManager.RegisterActionByUser(GAME_EVENTS.ACHIEVEMENT_DONE, name, 
				0.0f, string.Empty);
		}

		private void HitPlayer(float barFraction)
		{
			view.HitPlayer(barFraction);
		}

		/// <summary>
		/// The score animation is started with the points, and then the view's own score, not the
		/// points, is passed to the SCORER achievement.
		/// </summary>
		private void HitMonster(int points)
		{
			view.ViewLerpScore(points);

			achivementManager.UpdateAchievements(AchievementType.SCORER, view.GetScore(), true, false);
		}

		/// <summary>
		/// Achievements are saved before the scene at build index 1 is loaded, so progress is
		/// stored before this scene is replaced.
		/// </summary>
		private void OnGoMainMenu()
		{
			achivementManager.SaveAchievements();
			Application.LoadLevel(1);
		}

		private void OnHPPowerUp(int count)
		{
			view.OnHPPowerUp(count);
		}

		private void OnGetCoinUpdate(int val)
		{
			view.OnUpdateCoins(val);
		}

		private void ShowAdminTool()
		{
			onShowAdminToolSignal.Dispatch();
		}

		private void HideAdminTool()
		{
			view.HideAdminTool();
		}

		private void UpdateHPFromAdminTool()
		{
			view.AdjustHPFromAdminTool();
		}

		private void EndPowerUp()
		{
			endPowerUp.Dispatch();
		}

		/// <summary>
		/// The usage metric is recorded before the start signal is dispatched.
		/// </summary>
		private void OnStartPowerUp()
		{
			metricsManager.RegisterActionByUser(GAME_EVENTS.USE_SUPER_POWERUP_PER_ROUND, "USE_SUPER_POWERUP_PER_ROUND",
				0.0f, string.Empty);

			startPowerUp.Dispatch();
		}

		private void OnAvailablePowerUp()
		{
			view.EnableSuperUpButton();
		}

		private void OnEndSuperCoolDown()
		{
			endSuperCoolDown.Dispatch();
		}

		/// <summary>
		/// The flag tells whether the continue came from an ad; the coin-continue metric is logged
		/// only for a continue paid with coins.
		/// </summary>
		private void OnClickRessurectButton(bool isFromAds)
		{
			if (!isFromAds)
			metricsManager.RegisterActionByUser(GAME_EVENTS.USE_COIN_TO_CONTINUE, "USE_COIN_TO_CONTINUE",
				0.0f, string.Empty);

			// The ad flag is forwarded unchanged whichever way the continue was paid for.
			ressurectSignal.Dispatch (isFromAds);
		}


		/// <summary>
		/// Only the final signal and the save are delayed. The four round metrics are logged at
		/// once, each with its static counter as the value. The TIMER label takes the explosion
		/// power-up count.
		/// </summary>
		private void OnFinalGameOver()
		{
			StartCoroutine(OnFinalGameOverDelayed());

			metricsManager.RegisterActionByUser(GAME_EVENTS.TOTAL_COINS_PER_ROUND, "Earned Coins Per Round", 
				CoinView.countPerRound, string.Empty);

			metricsManager.RegisterActionByUser(GAME_EVENTS.SPECIFIC_POWERUP_PER_ROUND, "HP",
				PowerUpHPView.countPerRound, string.Empty);

			metricsManager.RegisterActionByUser(GAME_EVENTS.SPECIFIC_POWERUP_PER_ROUND, "SLOW",
				PowerUpSlowView.countPerRound, string.Empty);

			metricsManager.RegisterActionByUser(GAME_EVENTS.SPECIFIC_POWERUP_PER_ROUND, "TIMER",
				PowerUpExplosionView.countPerRound, string.Empty);

		}

		/// <summary>
		/// The coroutine waits 1.5 seconds, then dispatches the final game-over signal, and saves
		/// achievements after that dispatch.
		/// </summary>
		private IEnumerator OnFinalGameOverDelayed()
		{
			yield return new WaitForSeconds (1.5f);
			finalGameOverSignal.Dispatch();
			achivementManager.SaveAchievements();
		}

		void OnGameOver(int count)
		{
			StartCoroutine(OnGameOverDelayed(count));
		}

		/// <summary>
		/// The count is held for the 1.5 second wait and then handed to the view. The save follows,
		/// as in the final game-over path.
		/// </summary>
		IEnumerator OnGameOverDelayed(int count)
		{
			yield return new WaitForSeconds (1.5f);
			view.OnGameOver (count);
			achivementManager.SaveAchievements();
		}

		/// <summary>
		/// The SCORING_MACHINE progress only counts scores gained without any power-up this round.
		/// For example, with HP, explosion and slow counts of 0, 0 and 0 the score is passed on. A
		/// single HP pickup, count 1, makes the check fail and skips the update.
		/// </summary>
		private void OnGainScore(int score)
		{
			if(PowerUpHPView.countPerRound <= 0 && 
				PowerUpExplosionView.countPerRound <= 0 && 
				PowerUpSlowView.countPerRound <= 0)
						achivementManager.UpdateAchievements(AchievementType.SCORING_MACHINE, score, 
							true, false);
		}

		private void UpdateHudSignal()
		{
			view.UpdateHeartDisplay();
		}

		/// <summary>
		/// The pause state from the view is dispatched as it is, with no change.
		/// </summary>
		private void OnPause(bool state)
		{
			pauseSignal.Dispatch(state);
		}

		/// <summary>
		/// Retry dispatches the start-game signal with no arguments.
		/// </summary>
		void OnRetry()
		{
			retryLevel.Dispatch();
		}


	}
}
