/*
 * Sets up the Strange IoC bindings for the game and menu UI. mapBindings runs the base
 * SignalContext setup first. It then pairs view types with mediators, signals with the commands
 * they trigger, and signals and services with shared instances. When a bound view registers, its
 * mediator is created and injected. Dispatching a command-bound signal runs that command. Each
 * ToSingleton binding gives the same instance to every injection point in this context, which is
 * how dispatchers and listeners of a signal reach each other.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;

namespace aswangapocalypse
{
	public class MainUIContext : SignalContext 
	{
		public MainUIContext(MonoBehaviour contextView) : base(contextView)
		{
		}

		protected override void mapBindings()
		{
			base.mapBindings();

			if(Context.firstContext == this)
			{
				
			}

			// Each view of a bound type gets its own mediator, injected with that view; for
			// example, LeaderBoardView is paired with LeaderBoardMediator below.
			mediationBinder.Bind<MainGameUIView>().To<MainGameUIMediator>();
			mediationBinder.Bind<UIHudView>().To<UIHudMediator>();
			mediationBinder.Bind<PlayerView>().To<PlayerMediator>();

			mediationBinder.Bind<MonsterView>().To<MonsterMediator>();
			mediationBinder.Bind<BulletView>().To<BulletMediator>();
			mediationBinder.Bind<LaserBulletView>().To<LaserBulletMediator>();
			mediationBinder.Bind<SpreadView>().To<SpreadMediator>();
			mediationBinder.Bind<RichardBulletView>().To<RichardBulletMediator>();
			mediationBinder.Bind<HitOverlayView>().To<HitOverlayMediator>();
			mediationBinder.Bind<DestroyWhenGameEndsView>().To<DestroyWhenGameEndsMediator>();
			mediationBinder.Bind<BulletLifeSpanView>().To<BulletLifeSpanMediator>();
			mediationBinder.Bind<PowerUpHPView>().To<PowerUpHPMediator>();
			mediationBinder.Bind<PowerUpExplosionView>().To<PowerUpExplosionMediator>();
			mediationBinder.Bind<PowerUpSlowView>().To<PowerUpSlowMediator>();

			mediationBinder.Bind<AudioPlayerView>().To<AudioPlayerMediator>();

			// Command bindings: each dispatch of the signal creates the command, fills its
			// injected properties and runs Execute.
			commandBinder.Bind<OnHitExplosionSignal>().To<ExplosionCommand>();

			commandBinder.Bind<OnInstantiateCoinSignal>().To<InstantiateCoinCommand>();

			// Signals used as event channels are singletons, so every injected copy is one object.
			// GameCoreMediator listens on the OnGameOverSignal bound here, and a separate instance
			// would never receive its dispatches.
			injectionBinder.Bind<OnHitPlayerSignal>().ToSingleton();
			injectionBinder.Bind<InitialCheckSuperSignal>().ToSingleton();
			injectionBinder.Bind<OnHitMonsterSignal>().ToSingleton();
			injectionBinder.Bind<OnGameOverSignal>().ToSingleton();
			injectionBinder.Bind<OnEndCoolDownSignal>().ToSingleton();
			injectionBinder.Bind<OnFinalGameOverSignal>().ToSingleton();
			injectionBinder.Bind<OnGetCoinSignal>().ToSingleton();
			injectionBinder.Bind<OnPowerUpHPSignal>().ToSingleton();
			injectionBinder.Bind<OnUpdateHudSignal>().ToSingleton();
			injectionBinder.Bind<OnPowerUpExplosionSignal>().ToSingleton();
			injectionBinder.Bind<OnPowerUpSlowSignal>().ToSingleton();
			injectionBinder.Bind<OnShowContinuePageSignal>().ToSingleton();


			injectionBinder.Bind<OnPlaySFXSignal>().ToSingleton();
			injectionBinder.Bind<OnPlayLoopSFXSignal>().ToSingleton();
			injectionBinder.Bind<OnStopLoopSFXSignal>().ToSingleton();
			injectionBinder.Bind<OnRessurectSignal>().ToSingleton();

			injectionBinder.Bind<OnUpdateGameDataSignal>().ToSingleton();
			injectionBinder.Bind<OnSaveGameDataSignal>().ToSingleton();

			injectionBinder.Bind<OnUseGyroSignal>().ToSingleton();
			injectionBinder.Bind<OnUseJoystickSignal>().ToSingleton();

			injectionBinder.Bind<OnStartSuperPowerUp>().ToSingleton();
			injectionBinder.Bind<OnEndSuperPowerUp>().ToSingleton();
			injectionBinder.Bind<OnSuperAvailableSignal>().ToSingleton();
			injectionBinder.Bind<OnEndSuperCooldDownSignal>().ToSingleton();

			// Interfaces are bound to single shared implementations, such as the
			// IGameEventMetricsManager injected into LeaderBoardView.
			injectionBinder.Bind<IPlayer>().To<Player>().ToSingleton();
			injectionBinder.Bind<IGameEventMetricsManager>().To<GameEventMetricsManager>().ToSingleton();

			injectionBinder.Bind<IAchievementManager>().To<AchievementManager>().ToSingleton();

			injectionBinder.Bind<OnPauseSignal>().ToSingleton();

			injectionBinder.Bind<IWardrobeManager>().To<WardrobeManager>().ToSingleton();

			mediationBinder.Bind<BGMPlayerView>().To<BGMMediator>();
			mediationBinder.Bind<LoopSFXView>().To<LoopSFXMediator>();
			mediationBinder.Bind<AdminToolView>().To<AdminToolMediator>();
			mediationBinder.Bind<CoinView>().To<CoinMediator>();
			mediationBinder.Bind<PowerUpLifeSpanView>().To<PowerUpLifeSpanMediator>();
			mediationBinder.Bind<WardrobeView>().To<WardrobeMediator>();

			mediationBinder.Bind<BitCoinDisplayView>().To<BitCoinDisplayMediator>();
			mediationBinder.Bind<LeaderBoardView>().To<LeaderBoardMediator>();
			mediationBinder.Bind<AchievementView>().To<AchievementMediator>();
			mediationBinder.Bind<PowerUpButtonAnimationControllerView>().To<PowerUpButtonAnimationControllerMediator>();
			mediationBinder.Bind<PlayerAnimatorView>().To<PlayerAnimatorMediator>();

			injectionBinder.Bind<OnHideAdminToolSignal>().ToSingleton();
			injectionBinder.Bind<OnAdjustHPFromAdminToolSignal>().ToSingleton();
			injectionBinder.Bind<OnSpawnEnemyFromAdminToolSignal>().ToSingleton();
			injectionBinder.Bind<OnSpawnPowerUpFromAdminToolSignal>().ToSingleton();
			injectionBinder.Bind<OnSpawnHPPowerUpFromAdminToolSignal>().ToSingleton();
			injectionBinder.Bind<OnSpawnCoinFromAdminToolSignal>().ToSingleton();

			injectionBinder.Bind<OnEquipItemSignal>().ToSingleton();

			// OnShowAdminToolSignal runs AdminToolCommand, which rebuilds the DataPrefs object
			// under the context view.
			commandBinder.Bind<OnShowAdminToolSignal>().To<AdminToolCommand>();
			commandBinder.Bind<LoadingScreenSignal>().To<LoadLoadingScreenCommand>();

			mediationBinder.Bind<MainMenuView>().To<MainMenuMediator>();

			// CrossContext also exposes these two singletons to other contexts, so all contexts
			// share one settings object and one leaderboard manager.
			injectionBinder.Bind<IGameSettings>().To<GameSettings>().ToSingleton().CrossContext();
			injectionBinder.Bind<ILeaderBoardManager>().To<LeaderBoardManager>().ToSingleton().CrossContext();

			// StartGameSignal rebuilds the in-game UI prefabs through MainStartCommand, and
			// StartSignal adds the main menu through MainMenuStartCommand.
			commandBinder.Bind<StartGameSignal>().To<MainStartCommand>();
			commandBinder.Bind<StartSignal>().To<MainMenuStartCommand>();
		}

		protected override void postBindings()
		{
			base.postBindings();

		}
	}
}
