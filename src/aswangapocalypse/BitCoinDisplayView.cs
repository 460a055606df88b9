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
			// The panel hides itself after storing the wallet, so the confirmation or failure box
			// appears over the leaderboard instead; it hides only after the save, since hiding
			// drops its handlers of the result.
			gameSettings.SetBitCoinWallet(myBitCoinWallet.value);
			// A score is only re-sent when a player score id exists; otherwise no save result
			// arrives for this panel to report.
			if(BitCoinManager.Instance.playerScoreId != string.Empty){
				BitCoinManager.Instance.SaveScore(0, true);
			}
			gameObject.SetActive (false);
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
			myparent.ShowMessageBox ("Bit Coin Wallet Saved.", "Message", myparent.leaderBoard);
		}

		private void DisplaySavedFail(){
			myparent.ShowMessageBox ("Bit Coin Wallet Not Saved. Please try again later.", "Message", myparent.leaderBoard);
		}
	}
}
