using UnityEngine;
using strange.extensions.mediation.impl;
using FullSerializer;

namespace aswangapocalypse {
	/// <summary>
	/// Wallet panel: shows the saved wallet, prize pool and current price, and reports the save
	/// result through the parent menu's message box.
	/// </summary>
	public class BitCoinDisplayView : View {
		public UIInput myBitCoinWallet;
		public UILabel pricePool;
		public UILabel currentPrice;

		private IGameSettings gameSettings;
		public MainMenuView myparent;
	
		public BitCoinDisplayView()
		{
		}
		
		public void Init(IGameSettings gs)
		{
			gameSettings = gs;
			SetBitcoinInfo ();
		}

		public void SaveBitCoinWallet(){
			// The panel hides itself right after storing the wallet, so the confirmation or
			// failure box appears over the leaderboard instead.
			gameSettings.SetBitCoinWallet(myBitCoinWallet.value);
			gameObject.SetActive (false);
			// A score is only re-sent when a player score id exists; otherwise no save result
			// arrives for this panel to report. Hiding dropped the handlers of that result, which
			// comes later: they are added again, and the one that runs drops them.
			if(BitCoinManager.Instance.playerScoreId != string.Empty){
				BitCoinManager.OnFinishSavingBitCointWallet += DisplaySavedConfirmation;
				BitCoinManager.OnFailSaveScore += DisplaySavedFail;
				BitCoinManager.Instance.SaveScore(0, true);
			}
		}

		/// <summary>
		/// Subscribes on every enable and unsubscribes in OnDisable, so handlers never stack up
		/// across repeated openings.
		/// </summary>
		void OnEnable(){
			BitCoinManager.OnFinishSavingBitCointWallet += DisplaySavedConfirmation;
			BitCoinManager.OnFailSaveScore += DisplaySavedFail;
			// Refreshes the labels on each reopening, since Init only runs once at registration.
			SetBitcoinInfo ();
		}
		
		private void SetBitcoinInfo(){
			// The saved wallet is the field's value, so saving without retyping keeps it.
			myBitCoinWallet.value = gameSettings.GetBitCoinWallet ();
			pricePool.text = gameSettings.GetPricePool ();
			currentPrice.text = gameSettings.GetCurrentPrice ();
		}

		void OnDisable(){
			BitCoinManager.OnFinishSavingBitCointWallet -= DisplaySavedConfirmation;
			BitCoinManager.OnFailSaveScore -= DisplaySavedFail;
		}

		private void DisplaySavedConfirmation(){
			OnDisable ();
			myparent.ShowMessageBox ("Bit Coin Wallet Saved.", "Message", myparent.leaderBoard);
		}

		private void DisplaySavedFail(){
			OnDisable ();
			myparent.ShowMessageBox ("Bit Coin Wallet Not Saved. Please try again later.", "Message", myparent.leaderBoard);
		}
	}
}
