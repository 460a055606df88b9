/*
 * Connects the main menu view's signals to game-wide signals and metrics. On registration it
 * dispatches the admin-tool signal, subscribes to four view signals, then initialises the view
 * with settings and player. Listeners are added before Init, so any signal the view raises during
 * Init is heard. Removal detaches the same four listeners.
 */
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class MainMenuMediator : Mediator
	{
		[Inject]
		public MainMenuView view { get; set; }
		[Inject]
		public IGameSettings gameSettings { get; set; }
		[Inject]
		public IPlayer player { get; set; }
		[Inject]
		public StartGameSignal startGame { get; set; }
		[Inject]
		public OnShowAdminToolSignal showAdminToolSignal { get; set; }
		[Inject]
		public IGameEventMetricsManager metricsManager { get; set; }
		[Inject]
		public LoadingScreenSignal loadingScreen { get; set; }

		public override void OnRegister()
		{
			showAdminToolSignal.Dispatch();
			view.loadGameSignal.AddListener(OnLoadGame);
			view.onSuccessPurchaseCoin.AddListener (OnSuccessPurchaseCoin);
			view.clickFBButton.AddListener (OnClickFb);
			view.loadLoadingScreen.AddListener (LoadLoadingScreen);
			view.Init(gameSettings, player);	
		}

		public override void OnRemove()
		{
			view.clickFBButton.RemoveListener (OnClickFb);
			view.loadLoadingScreen.RemoveListener (LoadLoadingScreen);
			view.loadGameSignal.RemoveListener(OnLoadGame);
			view.onSuccessPurchaseCoin.RemoveListener (OnSuccessPurchaseCoin);
		}

		private void OnLoadGame()
		{
			startGame.Dispatch();
		}

		private void OnSuccessPurchaseCoin()
		{
			// Logs the purchase with the in-app amount read from the shared BitCoinManager
			// instance when the signal fires.
			metricsManager.RegisterActionByUser (GAME_EVENTS.PURCHASED_COINS, "Purchased Coin", BitCoinManager.Instance.inAppAmount, string.Empty);
		}

		private void OnClickFb(){
			// A Facebook click always shows the loading screen, while the view's own loading
			// signal can show or hide it.
			loadingScreen.Dispatch (true);
		}

		private void LoadLoadingScreen(bool load){
			loadingScreen.Dispatch (load);
		}
	}
}
