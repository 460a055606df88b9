/*
 * Wires LeaderBoardView to the injected leaderboard manager: on registration it subscribes to the
 * view's loading-screen signal and hands the manager to view.Init, then unsubscribes on removal.
 */
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
    public class LeaderBoardMediator : Mediator
    {
	
		[Inject]		public LeaderBoardView		view {get; set;}
		[Inject]		public ILeaderBoardManager	leaderBoard {get; set;}
		[Inject]		public LoadingScreenSignal	loadingScreen { get; set; }
	
		public override void OnRegister ()
		{
			view.loadLoadingScreen.AddListener(OnLoadingScreen);
			view.Init(leaderBoard);
		}
	
		public override void OnRemove()
		{
			view.loadLoadingScreen.RemoveListener(OnLoadingScreen);
		}

		public void OnLoadingScreen(bool load)
		{
		}
    }
}
