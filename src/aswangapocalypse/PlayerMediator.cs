/*
 * Bridges the player view and the game's signals. On registration it subscribes to the view's own
 * signals and to injected global signals, then calls view.Init with the player, settings and
 * wardrobe manager; OnRemove unsubscribes the same handlers. View events become global dispatches,
 * sounds, achievement updates or metrics. Global events such as coin pickup, power-ups,
 * resurrection, pause and control-mode changes are forwarded as view calls.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using aswangapocalypse.MetricsEvent;

namespace aswangapocalypse
{
	public class PlayerMediator : Mediator
	{
		[Inject]
		public PlayerView view { get; set; }

		[Inject]
		public OnHitPlayerSignal playerHit { get; set; }

		[Inject]
		public OnGameOverSignal gameOverSignal { get; set; }

		[Inject]
		public OnPowerUpHPSignal onHpPowerUp { get; set; }

		[Inject]
		public OnGetCoinSignal onGetCoin { get; set; }

		[Inject]
		public OnPlaySFXSignal playSFX { get; set; }

		[Inject]
		public OnUpdateGameDataSignal onUpdateGameDataSignal { get; set; }

		[Inject]
		public OnSaveGameDataSignal onSaveGameDataSignal { get; set; }

		[Inject]
		public OnUseGyroSignal onUseGyroSignal { get; set; }

		[Inject]
		public OnUseJoystickSignal onUseJoystickSignal { get; set; }

		[Inject]
		public OnStartSuperPowerUp startPowerUp { get; set; }

		[Inject]
		public OnEndSuperPowerUp endPowerUp { get; set; }

		[Inject]
		public OnSuperAvailableSignal superAvailableSignal { get; set; }

		[Inject]
		public OnEndSuperCooldDownSignal onEndSuperCoolDown { get; set; }

		[Inject]
		public OnRessurectSignal ressurectSignal { get; set; }

		[Inject]
		public OnUpdateHudSignal updateHudSignal { get; set; }

		[Inject]
		public IPlayer player{ get; set; }

		[Inject]
		public IAchievementManager achievementManager{ get; set; }

		[Inject]
		public OnPauseSignal pauseSignal{ get; set; }

		[Inject]
		public IGameSettings gameSettings{ get; set; }

		[Inject]
		public IGameEventMetricsManager metricsManager{ get; set; }

		[Inject]
		public OnPlayLoopSFXSignal playLoop { get; set; }

		[Inject]
		public OnStopLoopSFXSignal stopLoop { get; set; }

		[Inject]
		public IWardrobeManager wardrobeManager{ get; set; }

		public override void OnRegister ()
		{
			view.onHitPlayer.AddListener (OnHitplayer);
			view.onGameOver.AddListener (OnGameOver);
			onGetCoin.AddListener (OnGetCoin);
			view.onDie.AddListener (OnDie);
			view.superAvailableSignal.AddListener (OnSuperAvailable);
			view.onDieMetrics.AddListener (OnDieMetrics);
			endPowerUp.AddListener (EndPowerUp);
			startPowerUp.AddListener (OnStartPoweUp);
			onUpdateGameDataSignal.AddListener (OnUpdateGameData);
			onSaveGameDataSignal.AddListener (OnSaveGameData);
			onEndSuperCoolDown.AddListener (OnEndSuperColldDown);
			ressurectSignal.AddListener (OnRessurectPlayer);
			onHpPowerUp.AddListener (OnHPPowerUp);
			onUseGyroSignal.AddListener (UseGyro);
			onUseJoystickSignal.AddListener (UseJoystick);
			pauseSignal.AddListener (OnPause);
			// Init runs after every listener is attached, so any signal the view raises during
			// Init already reaches this mediator.
			view.Init (player, gameSettings, wardrobeManager);
		}

		/// <summary>
		/// Every AddListener in OnRegister needs a matching RemoveListener here; otherwise a
		/// handler would stay on a global signal after the mediator is removed.
		/// </summary>
		public override void OnRemove ()
		{
			view.onHitPlayer.RemoveListener (OnHitplayer);
			view.onGameOver.RemoveListener (OnGameOver);
			onGetCoin.RemoveListener (OnGetCoin);
			view.onDie.RemoveListener (OnDie);
			view.onDieMetrics.RemoveListener (OnDieMetrics);
			view.superAvailableSignal.RemoveListener (OnSuperAvailable);
			startPowerUp.RemoveListener (OnStartPoweUp);
			endPowerUp.RemoveListener (EndPowerUp);
			ressurectSignal.RemoveListener (OnRessurectPlayer);
			onHpPowerUp.RemoveListener (OnHPPowerUp);
			onUpdateGameDataSignal.RemoveListener (OnUpdateGameData);
			onSaveGameDataSignal.RemoveListener (OnSaveGameData);
			onEndSuperCoolDown.RemoveListener (OnEndSuperColldDown);
			onUseGyroSignal.RemoveListener (UseGyro);
			onUseJoystickSignal.RemoveListener (UseJoystick);
			pauseSignal.RemoveListener (OnPause);
		}

		private void OnDieMetrics (string bulletName)
		{
			// Logs a DEATH_BY_TYPE event with the killer's name as the label and a value of zero.
			metricsManager.RegisterActionByUser (GAME_EVENTS.DEATH_BY_TYPE, bulletName, 0f, string.Empty);
		}

		private void OnHitplayer (float force)
		{
			// The hit and HUD signals go out only while the player is vulnerable, but the hit
			// sound plays either way.
			if (player.isVulnerable) {
				playerHit.Dispatch (force);
				updateHudSignal.Dispatch ();
			}
			playSFX.Dispatch (SFX_TYPE.HIT_PLAYER);
		}

		private void OnGameOver (int coinCount)
		{
			gameOverSignal.Dispatch (coinCount);
		}

		private void OnHPPowerUp (int count)
		{
			// With the Player implementation, life is capped at MAX_LIFE, so an HP power-up at
			// full life changes nothing but still refreshes the HUD.
			player.AddLife (count);
			updateHudSignal.Dispatch ();
		}

		private void OnGetCoin (int val)
		{
			view.OnGetcoin ();
			// The coin achievement receives the player's running coin total rather than the amount
			// just picked up.
			achievementManager.UpdateAchievements (AchievementType.COIN_COLLECTOR, player.GetCoins (), true, false);

		}

		private void OnDie (SFX_TYPE sfx)
		{
			// Counts one death toward the achievement and saves achievements right away, before
			// the death sound plays.
			achievementManager.UpdateAchievements (AchievementType.DEATH_IS_NOT_THE_END, 1, false, false);
			achievementManager.SaveAchievements ();
			playSFX.Dispatch (sfx);
		}

		private void OnUpdateGameData ()
		{
			view.GetGameData ();
		}

		private void OnSaveGameData ()
		{
			view.SaveGameData ();
		}

		private void UseGyro ()
		{
			view.UseGyro ();
		}

		private void UseJoystick ()
		{
			view.UseJoystick ();
		}

		private void EndPowerUp ()
		{
			// The super loop sound is stopped here and started in OnStartPoweUp, so these two
			// handlers must stay paired.
			stopLoop.Dispatch (LOOP_SFX_TYPE.SUPER);
			view.DeactivatePowerUp ();
		}

		private void OnSuperAvailable ()
		{
			superAvailableSignal.Dispatch ();
		}

		private void OnStartPoweUp ()
		{
			playLoop.Dispatch (LOOP_SFX_TYPE.SUPER);
			view.ActivatePowerUp ();
			// Each power-up start adds one to the super power-up achievement, and the HUD is
			// refreshed afterwards.
			achievementManager.UpdateAchievements (AchievementType.SUPER_POWER_UP, 1, false, false);
			updateHudSignal.Dispatch ();
		}

		private void OnEndSuperColldDown ()
		{
			view.OnEndSuperCoolDownSignal ();
		}

		private void OnRessurectPlayer (bool isFromAds)
		{
			view.RessurectPlayer (isFromAds);
		}

		private void OnPause (bool isPaused)
		{
			// Pausing zeroes the view's input axis and passes the same pause flag on to
			// DisplayPlayer.
			view.ResetAxisToZero (isPaused);
			view.DisplayPlayer (isPaused);
		}
	}
}
