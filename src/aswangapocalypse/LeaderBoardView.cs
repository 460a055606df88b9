/*
 * Fills a scrollable leaderboard panel each time it is enabled and keeps its countdown, player
 * header and profile pictures current. OnEnable clears the grid. It then either builds rows at
 * once from the cached leaderboard in BitCoinManager or calls LoadActualData. LoadActualData
 * rebuilds the rows from the live leaderboard through the injected manager, and it also runs when
 * the profile-picture event fires. Both paths call CommonDataDisplay for the player's header,
 * which starts the StartTimer countdown. Update copies newly downloaded pictures into the rows and
 * into the picture cache that the cached path reads.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace aswangapocalypse 
{
	public class LeaderBoardView : strange.extensions.mediation.impl.View 
	{
		/// <summary>
		/// Set only by Init. LoadActualData calls its Init and GetScore, so Init must have run
		/// before an uncached enable or a picture event.
		/// </summary>
		private ILeaderBoardManager leaderBoard;

		public GameObject leaderBoardGO;
		public UIGrid parentGrid;
		public UILabel potMoney;

		public UITexture yourProfile;
		public UILabel YourName;

		public UILabel playerScore;
		public UILabel timeRemaining;

		public UILabel playerReward;

		public UILabel leaderBoardTitle;
		public UILabel leaderBoardTitle2;

		/// <summary>
		/// Sized to the entry array, so slot i matches entry i and picture i.
		/// </summary>
		private LeaderBoardItem[] leaderBoardItems;

		public GameObject loading;

		public UILabel playerRank;

		/// <summary>
		/// Countdown inputs: the cycle end minus server time is fixed when the header is filled,
		/// the elapsed seconds are re-read from BitCoinManager every frame, and the total is their
		/// difference.
		/// </summary>
		private double secondsSinceServerTime;
		private double remainingFromGetServerTime;
		private double totalRemainingTime;

		internal Signal<bool> loadLoadingScreen = new Signal<bool> ();

		[Inject]
		public IGameEventMetricsManager metricsManager { get; set; }

		public void Init(ILeaderBoardManager lb)
		{
			leaderBoard = lb;
		}

		/// <summary>
		/// Logs the click as a user action with the metrics manager, then opens an external web
		/// page through Application.OpenURL.
		/// </summary>
		public void OnClickPayLance()
		{
			metricsManager.RegisterActionByUser(GAME_EVENTS.CLICKED_PAYLANCE, "CLICKED_PAYLANCE", 0, string.Empty);

			Application.OpenURL("http://www.paylance.ph/games");
		}

		/// <summary>
		/// Undoes OnEnable. It stops the two coroutines that were started by name and unsubscribes
		/// LoadActualData, so a hidden panel is not rebuilt when pictures arrive.
		/// </summary>
		void OnDisable()
		{
			StopCoroutine("StartTimer");
			StopCoroutine("RemoveLoadingSafe");
			FBManager.OnSuccessGettingAllProfilePicture -= this.LoadActualData;
		}

		void OnEnable()
		{
			// An ended cycle hides the pot and countdown and titles both headers as closed.
			// Otherwise both are reactivated, because the same panel can be re-enabled after a
			// closed cycle.
			if(IsCurrentCycleFinished() == true)
			{
				potMoney.gameObject.SetActive(false);
				timeRemaining.gameObject.SetActive(false);
				leaderBoardTitle.text = "LEADERBOARD CLOSED";
				leaderBoardTitle2.text = "LEADERBOARD CLOSED";
			}else
			{
				potMoney.gameObject.SetActive(true);
				timeRemaining.gameObject.SetActive(true);
				leaderBoardTitle.text = "LEADERBOARD";
				leaderBoardTitle2.text = "LEADERBOARD";
			}

			FBManager.OnSuccessGettingAllProfilePicture += this.LoadActualData;

			//Clean slate
			List<Transform> cached = parentGrid.GetChildList();
			foreach(Transform t in cached)
			{
				parentGrid.RemoveChild(t);
				Destroy(t.gameObject);
			}

			// Safety timeout: hides the loading indicator after 60 seconds even if no data
			// arrives.
			StartCoroutine ("RemoveLoadingSafe");

			// Cached path: rows are built at once from the cached entries and cached pictures. The
			// loading indicator stays up only while the live leaderboard has not loaded.
			if(BitCoinManager.Instance.cahcedLeaderboards != null && BitCoinManager.Instance.cahcedLeaderboards.Length > 0)
			{
				if (!BitCoinManager.isLeaderBoardLoaded)
				{
					loading.SetActive(true);
				}

				// Runs before the row loop, so the reward from the player's own row, if present,
				// overwrites the header reward set here.
				CommonDataDisplay();

				string[] loadFBName;

				loadFBName = FBManager.Instance.fbname.Split (new char[]{' '});

				leaderBoardItems = new LeaderBoardItem[BitCoinManager.Instance.cahcedLeaderboards.Length];

				for (int i = 0; i < BitCoinManager.Instance.cahcedLeaderboards.Length; i++) 
				{	
					// Scores are compared as strings, so only the exact text 0 is skipped. Its
					// slot stays null and its rank number is not shown; for example, scores 50, 0,
					// 30 give rows ranked 1 and 3.
					if(BitCoinManager.Instance.cahcedLeaderboards[i].score == "0")
					{
						continue;
					}

					GameObject leaderBoardItem = Instantiate (leaderBoardGO);

					parentGrid.AddChild(leaderBoardItem.transform);

					leaderBoardItem.transform.localScale = Vector3.one;



					//Missing the last name
					if(!string.IsNullOrEmpty(BitCoinManager.Instance.cahcedLeaderboards[i].name))
					{
						loadFBName = BitCoinManager.Instance.cahcedLeaderboards[i].name.Split (new char[]{' '});
					}else
					{
						// With no name, every element of the reused buffer becomes NoName, so
						// element 0 read below is NoName whatever the previous entry left in it.
						for (int j = 0; j < loadFBName.Length; j++)
						{
							loadFBName[j] = "NoName";
						}
					}

					string loadScore = string.Empty;

					leaderBoardItems[i] = leaderBoardItem.GetComponent<LeaderBoardItem>();

					UILabel tmpNameDS = leaderBoardItem.GetComponent<LeaderBoardItem>().nameDS;
					string tmpName;

					// Only the first space-separated word is shown, on both name and nameDS.
					tmpName = loadFBName[0];
					leaderBoardItem.GetComponent<LeaderBoardItem>().name.text = tmpName;

					tmpNameDS.text = tmpName;

					UILabel tmpScoreDS = leaderBoardItem.GetComponent<LeaderBoardItem>().scoreDS;

					loadScore = BitCoinManager.Instance.cahcedLeaderboards[i].score + " pts";
					leaderBoardItem.GetComponent<LeaderBoardItem>().score.text = loadScore;

					tmpScoreDS.text = loadScore;

					// The reward for each position comes from topTenReward by entry index and is
					// floored for display; for example, 12.9 shows as 12 bits.
					float allocatedBitCoins = (float)BitCoinManager.Instance.topTenReward[i];

					leaderBoardItem.GetComponent<LeaderBoardItem>().currentPot.text = Mathf.FloorToInt(allocatedBitCoins).ToString() + " bits";

					if(FBManager.Instance.chachedProfilePicLeaderBoard[i] != null)
					{
						leaderBoardItem.GetComponent<LeaderBoardItem>().profilePic.mainTexture = FBManager.Instance.chachedProfilePicLeaderBoard[i];
					}

					// Rank is the entry index plus one, so entry 0 shows 1.
					leaderBoardItem.GetComponent<LeaderBoardItem>().rank.text = (i + 1).ToString();
					leaderBoardItem.GetComponent<LeaderBoardItem>().rankDS.text = (i + 1).ToString();

					if(BitCoinManager.Instance.cahcedLeaderboards[i].uid == BitCoinManager.uid)
					{
						playerReward.text = leaderBoardItem.GetComponent<LeaderBoardItem>().currentPot.text; 
						if(FBManager.Instance.chachedProfilePicLeaderBoard[i] != null)
						{
							yourProfile.mainTexture = FBManager.Instance.chachedProfilePicLeaderBoard[i];
						}

					}				
				}

				// Started from an IEnumerator rather than by name, so the StopCoroutine calls in
				// OnDisable do not stop it. Its own loop checks activeSelf instead.
				StartCoroutine (RepositionGrid ());
			}else
			{
				if (!BitCoinManager.isLeaderBoardLoaded)
				{
					loading.SetActive(true);
				}


				// No cache: the live leaderboard loads now unless it is known to be empty. When it
				// is empty, only the player header is shown and loading is hidden.
				if(!BitCoinManager.isEmptyLeaderboards)
				{
					LoadActualData();
				}else
				{
					loading.SetActive(false);
					CommonDataDisplay();
				}
			}
		}

		bool IsCurrentCycleFinished()
		{
			// Both times are strings parsed as doubles. The cycle counts as finished only when its
			// end is strictly before server time, so equal values still count as open.
			if (double.Parse (BitCoinManager.Instance.nextTwoDaysTime) - double.Parse(BitCoinManager.Instance.serverTime) < 0) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Picks the info text by cycle state and shows it through the MainMenuView on the parent
		/// transform, which must have that component. The payout button is shown in both states.
		/// </summary>
		public void ClickInfo()
		{
			if(IsCurrentCycleFinished() == true)
			{
				transform.parent.GetComponent<MainMenuView>().ShowMessageBox ("Rewards are being processed. You can check out the announcement of winners at our Facebook page.Rewards will be awarded to the corresponding wallet within 5 working days. You can check the Blockchain info by tapping on the button below.","Information",this.gameObject);
			}else
			{
				transform.parent.GetComponent<MainMenuView>().ShowMessageBox ("The reward is split between the top scorers of the cycle. Once the cycle completes, Bitcoin rewards will be awarded to the corresponding wallet within 5 working days. You can check the Blockchain Info by clicking on the button below." ,"Information",this.gameObject);
			}

			transform.parent.GetComponent<MainMenuView>().ShowPayoutButton();
		}

		void CommonDataDisplay()
		{
			string[] loadFBName = FBManager.Instance.fbname.Split (new char[]{' '});
			// The pot is parsed with the invariant culture, so a dot is always the decimal
			// separator. It is then scaled by 1000 and floored; for example, 0.5 becomes Reward:
			// 500 bits.
			float getPotMoney = float.Parse(BitCoinManager.Instance.GetPotMoney(), System.Globalization.CultureInfo.InvariantCulture); 

			float potMoneyInBits = getPotMoney*1000f;

			if(!string.IsNullOrEmpty(BitCoinManager.Instance.myRank))
			{
				playerRank.text = BitCoinManager.Instance.myRank+ ". ";
			}else
			{
				playerRank.text = string.Empty;
			}

			potMoney.text = "Reward: " + Mathf.FloorToInt(potMoneyInBits) + " bits";

			if(FBManager.Instance.IsFBLoggedIn() == true && FBManager.Instance.profilePicDL != null)
			{
				yourProfile.mainTexture = FBManager.Instance.profilePicDL;
			}

			// Name priority: the first word of the logged-in profile name, then the first word of
			// the saved username, then Unregistered.
			if(FBManager.Instance.IsFBLoggedIn() == true)
			{
				YourName.text = loadFBName[0];
			}else if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("username") == true)
			{
				YourName.text = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("username").Split (new char[] {' '})[0];
			}else
			{
				YourName.text = "Unregistered";
			}

			// Removal from the cycle also zeroes the shared playerCurrentScore, not only the
			// label, so later readers of BitCoinManager see 0.
			if(BitCoinManager.isDeletedFromCycle == true)
			{
				BitCoinManager.Instance.playerCurrentScore = 0;
				playerScore.text = "0 pts";
			}else
			{
				playerScore.text = BitCoinManager.Instance.playerCurrentScore+ " pts";
			}


			if(BitCoinManager.Instance.myRewardForTop100 > 0)
			{
				playerReward.text = BitCoinManager.Instance.myRewardForTop100 + " bits";
			}else
			{
				playerReward.text = "none";
			}

			// The countdown base is fixed here; StartTimer subtracts the live elapsed seconds from
			// it every frame.
			remainingFromGetServerTime = double.Parse (BitCoinManager.Instance.nextTwoDaysTime) - double.Parse(BitCoinManager.Instance.serverTime);

			StartCoroutine ("StartTimer");
		}

		/// <summary>
		/// Rebuilds the rows from the live leaderboard once all profile pictures are fetched.
		/// </summary>
		void LoadActualData()
		{
			CommonDataDisplay ();

			string[] loadFBName;

			loadFBName = FBManager.Instance.fbname.Split (new char[]{' '});

			// Refreshes the manager before GetScore is read for each row below.
			leaderBoard.Init();

			//Clean slate
			List<Transform> cached = parentGrid.GetChildList();
			foreach(Transform t in cached)
			{
				parentGrid.RemoveChild(t);
				Destroy(t.gameObject);
			}

			leaderBoardItems = new LeaderBoardItem[BitCoinManager.Instance.leaderboards.Length];

			for (int i = 0; i < BitCoinManager.Instance.leaderboards.Length; i++) 
			{	
				if(BitCoinManager.Instance.leaderboards[i].score == "0")
				{
					continue;
				}

				GameObject leaderBoardItem = Instantiate (leaderBoardGO);

				parentGrid.AddChild(leaderBoardItem.transform);

				leaderBoardItem.transform.localScale = Vector3.one;



				//Missing the last name
				if(!string.IsNullOrEmpty(BitCoinManager.Instance.leaderboards[i].name))
				{
					loadFBName = BitCoinManager.Instance.leaderboards[i].name.Split (new char[]{' '});
				}else
				{
					for (int j = 0; j < loadFBName.Length; j++)
					{
						loadFBName[j] = "NoName";
					}
				}

				string loadScore = string.Empty;

				leaderBoardItems[i] = leaderBoardItem.GetComponent<LeaderBoardItem>();

				UILabel tmpNameDS = leaderBoardItem.GetComponent<LeaderBoardItem>().nameDS;
				string tmpName;

				tmpName = loadFBName[0];
				leaderBoardItem.GetComponent<LeaderBoardItem>().name.text = tmpName;

				tmpNameDS.text = tmpName;

				UILabel tmpScoreDS = leaderBoardItem.GetComponent<LeaderBoardItem>().scoreDS;

				// Unlike the cached path, score text comes from the manager by index, while the
				// zero check above still uses the entry's score string.
				loadScore = leaderBoard.GetScore(i) +  " pts";
				leaderBoardItem.GetComponent<LeaderBoardItem>().score.text = loadScore;

				tmpScoreDS.text = loadScore;

				// A picture is applied only when one has downloaded for this index and the entry
				// has a non-empty FBId.
				if(FBManager.Instance.profilePicLeaderBoard[i] != null && !string.IsNullOrEmpty(BitCoinManager.Instance.leaderboards[i].FBId))
				{
					leaderBoardItem.GetComponent<LeaderBoardItem>().profilePic.mainTexture = FBManager.Instance.profilePicLeaderBoard[i];
				}

				leaderBoardItem.GetComponent<LeaderBoardItem>().rank.text = (i + 1).ToString();
				leaderBoardItem.GetComponent<LeaderBoardItem>().rankDS.text = (i + 1).ToString();

				float allocatedBitCoins = (float)BitCoinManager.Instance.topTenReward[i];

				leaderBoardItem.GetComponent<LeaderBoardItem>().currentPot.text = Mathf.FloorToInt(allocatedBitCoins).ToString() + " bits";

				if(BitCoinManager.Instance.leaderboards[i].uid == BitCoinManager.uid)
				{
					playerReward.text = leaderBoardItem.GetComponent<LeaderBoardItem>().currentPot.text; 
					if(FBManager.Instance.profilePicLeaderBoard[i] != null)
					{
						yourProfile.mainTexture = FBManager.Instance.profilePicLeaderBoard[i];
					}

				}				
			}

			StartCoroutine (RepositionGrid ());

			remainingFromGetServerTime = double.Parse (BitCoinManager.Instance.nextTwoDaysTime) - double.Parse(BitCoinManager.Instance.serverTime);

			StartCoroutine ("StartTimer");
			// Hidden last, so the indicator stays up until the header and rows are filled.
			loading.SetActive (false);
		}

		private IEnumerator StartTimer()
		{
			TimeSpan t = new TimeSpan();

			while(gameObject.activeSelf)
			{
				secondsSinceServerTime = BitCoinManager.Instance.sec;

				totalRemainingTime = remainingFromGetServerTime - secondsSinceServerTime;

				// Example: 90061 seconds left gives 1 day, 1 hour, 1 minute and 1 second, shown as
				// 01d:01h:01m:01s.
				t = TimeSpan.FromSeconds (totalRemainingTime);

				// Below one second, including negative values after the end, the text switches to
				// Cycle has ended.
				if(totalRemainingTime >= 1)
				{
					timeRemaining.text = "Time Remaining: " + string.Format("{0:D2}d:{1:D2}h:{2:D2}m:{3:D2}s", t.Days, t.Hours, t.Minutes, t.Seconds); 
				}else
				{
					timeRemaining.text = "Cycle has ended";
				}

				yield return 0;
			}
		}

		/// <summary>
		/// For up to five frames, pins the parent UIScrollView and the grid to a top pivot, resets
		/// scrolling and lays out the rows again. It stops early if the panel goes inactive.
		/// </summary>
		IEnumerator RepositionGrid()
		{
			int recount = 0;
			while(recount < 5 && gameObject.activeSelf)
			{
				parentGrid.transform.parent.GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Top;
				parentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
				parentGrid.pivot = UIWidget.Pivot.Top;
				parentGrid.Reposition ();

				recount++;
				yield return 0;
			}
		}

		/// <summary>
		/// Yields frame by frame until the leaderboard reports loaded or the panel goes inactive,
		/// and does nothing else.
		/// </summary>
		IEnumerator PopulateLeaderboards()
		{
			while(!BitCoinManager.isLeaderBoardLoaded && gameObject.activeSelf)
			{
				yield return 0;
			}
		}

		void Update()
		{
			if(leaderBoardItems != null && leaderBoardItems.Length > 0 && BitCoinManager.Instance.leaderboards != null && BitCoinManager.Instance.leaderboards.Length > 0)
			{
				for(int i=0;i<leaderBoardItems.Length;i++)
				{
					// leaderBoardItems holds nulls for skipped zero-score entries.
					if(FBManager.Instance.profilePicLeaderBoard[i] != null && leaderBoardItems[i] != null)
					{
						leaderBoardItems[i].profilePic.mainTexture = FBManager.Instance.profilePicLeaderBoard[i];

						// Copies every index j whose picture has arrived into an empty cache slot,
						// not only index i, so OnEnable's cached path finds the pictures next
						// time.
						for(int j=0;j<leaderBoardItems.Length;j++)
						{
							if(FBManager.Instance.chachedProfilePicLeaderBoard[j] == null && FBManager.Instance.profilePicLeaderBoard[j] != null)
							{
								FBManager.Instance.chachedProfilePicLeaderBoard[j] = new Texture2D(FBManager.profileWidth, FBManager.profileHeight);
								// The texture created on the line before is destroyed and replaced,
								// so the cache holds a reference to the downloaded picture.
								Destroy(FBManager.Instance.chachedProfilePicLeaderBoard[j]);
								FBManager.Instance.chachedProfilePicLeaderBoard[j] = FBManager.Instance.profilePicLeaderBoard[j];
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Yields frame by frame until the panel goes inactive, and does nothing else.
		/// </summary>
		private IEnumerator LoadPhotosAfterFetchingData()
		{
			while(gameObject.activeSelf)
			{
				yield return 0;
			}
		}

		private IEnumerator RemoveLoadingSafe()
		{
			yield return new WaitForSeconds(60f);
			loading.SetActive (false);
		}
	}
}
