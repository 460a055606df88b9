// The game's online layer: the entry load (online, version, maintenance, announcement), the leaderboard and its reward
// cycle, the player record, score saving, daily login and the Facebook link, on App42 through LANRITORApp42Plugin.
//
// Where the backend data lives. App: LANRITORApp42PluginConfig.APPS.OH_CROP (index 3, api key apiKeys[3]; OH_CROP_QA
// only when isqabuild), calls made as adminUserName[3], database databaseNames[3] ("ALIENS"):
// - Admin documents, collection adminCollection[3] ("AdminTest"), each found by its "dataContent":
//   - "clientVersion" (LANRITORApp42Plugin.COLLECTION_ADMIN_DATA_CLIENT_VER, as AdminDataContentVersion):
//     {"dataContent":"clientVersion","ios_ver":"..","android_ver":"..","mac_ver":"..","win_ver":".."}. A client whose
//     versionBuild is older than its platform's field (compared number by number) is out of date. No document: not
//     checked.
//   - "maintenance": {"dataContent":"maintenance","maintenance":true,"message":"..."}. No document: no maintenance.
//   - "announcement": {"dataContent":"announcement","message":"..."}. No document or an empty message: none.
//   - "rewards": {"dataContent":"rewards","pot":"0.0125","topTenReward":[500,300,200,...]}: the pot (string, read by
//     GetPotMoney) and the reward of ranks 1..10. No document: pot "0", rewards 0.
//   - "bitcoinRewardTrigger" (LANRITORApp42Plugin.COLLECTION_ADMIN_DATA_BITCOIN_REWARD_TRIGGER), the cycle:
//     {"dataContent":"bitcoinRewardTrigger","nextTrigger":"<cycle end, Unix seconds>","lastTrigger":"<the ended
//     cycle's end>","winners":[{"uid":"..","rank":"1","price":500}]}. A cycle's id is its nextTrigger. When the
//     document is missing, its nextTrigger empty or passed, the load starts a new cycle of two days from now and keeps
//     the ended cycle's top ten (score > 0) as winners.
// - Player records, collection LPPlayerCollection ("LPPlayerTest"), key "uid":
//   {"uid":"..","name":"..","email":"..","BitCoinWallet":"..","fbid":"..","banned":false,"lastLogin":<Unix seconds>}.
//   Found at load by "fbid" = FB.UserId when Facebook is logged in, else by "uid" = the "uid" pref, which keeps the
//   uid of the record the game made or loaded last.
//   "banned": true bans the player (no save of the record or its score, no daily login); a "lastLogin" on an earlier
//   UTC day gives the daily login.
// - Score documents, collection ScoreCollection ("UserDBOhCrop"), one per player, key "uid":
//   {"uid":"..","cycle":"<cycle id>","score":123}. The leaderboard is the documents of the current cycle, highest
//   score first (rows 1..10); a document of an ended cycle is set back to the current cycle with score 0 at load.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using H = LANRITORPlugin.LANRITORPluginEventHandler;

namespace aswangapocalypse
{
	public class BitCoinManager : MonoBehaviour
	{
		public static BitCoinManager Instance;

		public static bool isOffline;
		public static bool isOutDated;
		public static bool isEmptyLeaderboards;
		public static bool isLeaderBoardLoaded;
		public static bool isSuccessGettingLeaderboard;
		public static bool checkLeaderBoardOnce;
		public static bool isDeletedFromCycle;
		public static bool callLoadingOnceMain;
		/// <summary>The player record's uid; "-1" when the player has none.</summary>
		public static string uid
		{
			get { return Instance == null || Instance.record == null ? "-1" : Instance.record.uid; }
		}

		public static event Action OnFailGettingDataFromEntry;
		public static event Action OnVersionCheckFail;
		public static event Action OnMaintenanceTrue;
		public static event Action OnMaintenanceFalse;
		public static event Action OnServerMessageAvailable;
		public static event Action OnSuccessLeaderBoardFetch;
		public static event Action OnFinishGettingTopTen;
		public static event Action OnFailLeaderBoardFetch;
		public static event Action OnStartSaveScore;
		public static event Action OnFinishSaveScore;
		public static event Action OnFailSaveScore;
		public static event Action OnFinishSavingBitCointWallet;
		public static event Action OnSuccessGettingPlayerData;
		public static event Action OnFinishUpdatingPlayerInfo;
		public static event Action OnFailUpdatingPlayerInfo;
		public static event Action OnGiveDailyLogin;
		public static event Action OnGetFBIngame;
		public static event Action OnSuccessGettingNewPlayerFromFB;
		public static event Action OnLinkAccountLast;
		public static event Action OnNotifyUserHisPartOfTopTen;

		public UserService us;
		public bool isqabuild = false;
		public string versionBuild = "0.0.1";
		public string customMessage = string.Empty;

		public LeaderBoardEntry[] leaderboards = new LeaderBoardEntry[0];
		/// <summary>The rows shown first: the same rows, as the list is replaced only once a load has finished.</summary>
		public LeaderBoardEntry[] cahcedLeaderboards
		{
			get { return leaderboards; }
		}
		public double[] topTenReward = new double[TOP_TEN];
		public string myRank = string.Empty;
		public double myRewardForTop100;
		public int playerCurrentScore;
		/// <summary>Unix seconds (UTC) when the data was loaded.</summary>
		public string serverTime = string.Empty;
		/// <summary>The current cycle's end in Unix seconds, also its id.</summary>
		public string nextTwoDaysTime
		{
			get { return cycle == null ? string.Empty : cycle.nextTrigger; }
		}
		/// <summary>Seconds since serverTime was read.</summary>
		public float sec;
		/// <summary>Id of the player's score document; empty when there is none.</summary>
		public string playerScoreId = string.Empty;

		public bool isCreatedPlayer;
		public bool isBanned
		{
			get { return record != null && record.banned; }
		}
		public bool hasPendingDailyLogin;
		/// <summary>The ended cycle's winner is told (rank, price) by the menu at Init when no one listened to the notice.</summary>
		public bool hasPendingTopTenNotice;
		public bool isIngameRegisterFB;
		public bool isFirstGetFB;
		public string rank = string.Empty;
		public double price;

		public bool inAppLoaded;
		public int inAppAmount;

		private const int TOP_TEN = 10;
		private const long CYCLE_SECONDS = 2 * 24 * 60 * 60;
		private const long DAY_SECONDS = 24 * 60 * 60;
		private const string MAINTENANCE = "maintenance";
		private const string ANNOUNCEMENT = "announcement";
		private const string REWARDS = "rewards";
		private const string NO_WALLET = "nowallet";

		private bool isEntryLoad;
		private string pot = "0";
		private CycleData cycle;
		private PlayerRecord record;

		#region UNITY CALLBACKS

		void Awake()
		{
			if (Instance != null)
			{
				Destroy(gameObject);
				return;
			}
			// The first instance starts a new run: the shared flags start over, as at application start.
			isOffline = isOutDated = isEmptyLeaderboards = isLeaderBoardLoaded = false;
			isSuccessGettingLeaderboard = checkLeaderBoardOnce = isDeletedFromCycle = callLoadingOnceMain = false;

			Instance = this;
			DontDestroyOnLoad(gameObject);

			// The user service of the bitcoin wallet app, whose admin user LANRITORBitcoinPlugin authenticates.
			int bitcoinApp = (int)LANRITORApp42PluginConfig.APPS.BITCOIN_WALLET;
			us = LANRITORApp42Plugin.GetServiceAPI(LANRITORApp42PluginConfig.adminUserName[bitcoinApp], bitcoinApp).BuildUserService();
		}

		void Update()
		{
			sec += Time.deltaTime;
		}

		#endregion

		#region PUBLIC

		/// <summary>
		/// true: the entry load (online check, version, maintenance, then the data, then the announcement).
		/// false: only the data again (cycle, rewards, player record, leaderboard), e.g. after a Facebook change.
		/// </summary>
		public void InitializeApp42(bool isEntry)
		{
			if (isEntry)
			{
				StartCoroutine(LANRITORPlugin.CheckInternetConnection(this, OnInternetChecked));
			}
			else
			{
				isEntryLoad = false;
				LoadData();
			}
		}

		/// <summary>
		/// Saves the player record from the prefs (creating it and the score document when there is none) and keeps the
		/// higher of score and the cycle's score. fromSetup: the profile or wallet panel (OnFinishSavingBitCointWallet),
		/// else the game over (OnStartSaveScore, OnFinishSaveScore). A banned player's save fails (OnFailSaveScore).
		/// </summary>
		public void SaveScore(int score, bool fromSetup)
		{
			if (!fromSetup)
			{
				Raise(OnStartSaveScore);
			}
			H onFail = delegate(object data) {
				Debug.Log("score not saved: " + data);
				Raise(OnFailSaveScore);
			};
			SavePlayerRecord(delegate {
				SaveScoreDocument(score, delegate {
					Raise(fromSetup ? OnFinishSavingBitCointWallet : OnFinishSaveScore);
				}, onFail);
			}, onFail);
		}

		/// <summary>Saves the player record from the prefs; notify raises OnFinishUpdatingPlayerInfo or OnFailUpdatingPlayerInfo.</summary>
		public void UpdatePlayer(bool notify)
		{
			SavePlayerRecord(delegate {
				if (notify)
				{
					Raise(OnFinishUpdatingPlayerInfo);
				}
			}, delegate(object data) {
				Debug.Log("player not updated: " + data);
				if (notify)
				{
					Raise(OnFailUpdatingPlayerInfo);
				}
			});
		}

		/// <summary>Stores today as the player's last login, once the daily reward was given.</summary>
		public void UpdatePlayerAfterGettingDailyLogin()
		{
			if (record == null)
			{
				return;
			}
			record.lastLogin = LANRITORHelper.GetUTCTimeStampNow();
			SaveRecord(record, delegate(Storage storage) {
			}, delegate(object data) {
				Debug.Log("daily login not stored: " + data);
			});
		}

		public string GetPotMoney()
		{
			return pot;
		}

		#endregion

		#region FACEBOOK

		/// <summary>
		/// After a Facebook login (FBManager): the record with this fbid is used; without one, the player's record is linked
		/// (OnLinkAccountLast), or a new record is made from the Facebook data (OnSuccessGettingNewPlayerFromFB, or from the
		/// game isIngameRegisterFB). Then the data is loaded again.
		/// </summary>
		internal void OnFacebookLoggedIn(string fbid, string name, string email, bool fromIngame)
		{
			H onFail = delegate(object data) {
				Debug.Log("facebook account not linked: " + data);
				Raise(OnFailUpdatingPlayerInfo);
			};
			Find(LANRITORApp42PluginConfig.LPPlayerCollection, "fbid", fbid, delegate(Storage found) {
				if (found != null)
				{
					FacebookPlayerReady(fromIngame);
					return;
				}
				bool isNew = record == null;
				PlayerRecord player = isNew ? NewRecord(name, email, Wallet()) : record;
				player.fbid = fbid;
				SaveRecord(player, delegate(Storage saved) {
					KeepRecord(player);
					if (!isNew)
					{
						Raise(OnLinkAccountLast);
						FacebookPlayerReady(fromIngame);
						return;
					}
					SaveScoreDocument(0, delegate {
						if (fromIngame)
						{
							isIngameRegisterFB = true;
						}
						else
						{
							Raise(OnSuccessGettingNewPlayerFromFB);
						}
						FacebookPlayerReady(fromIngame);
					}, onFail);
				}, onFail);
			}, onFail);
		}

		private void FacebookPlayerReady(bool fromIngame)
		{
			isFirstGetFB = true;
			InitializeApp42(false);
			if (fromIngame)
			{
				Raise(OnGetFBIngame);
			}
		}

		#endregion

		#region ENTRY

		private void OnInternetChecked(bool isConnected)
		{
			isOffline = !isConnected;
			if (isOffline)
			{
				return;
			}
			isEntryLoad = true;
			// Not LANRITORApp42Plugin.CheckClientVersion, which asks for the same version: only an older client must update.
			FindAdmin(LANRITORApp42Plugin.COLLECTION_ADMIN_DATA_CLIENT_VER, delegate(Storage storage) {
				AdminDataContentVersion stored = LANRITORApp42Plugin.Document<AdminDataContentVersion>(storage);
				OnVersionChecked(stored == null || !IsOlder(versionBuild, LANRITORApp42Plugin.GetPlatformVersion(stored)));
			}, FailEntry);
		}

		// The versions compared number by number, a missing part counting as 0 ("1" is "1.0.0").
		private static bool IsOlder(string version, string than)
		{
			string[] mine = version.Split('.');
			string[] theirs = than.Split('.');
			for (int i = 0; i < mine.Length || i < theirs.Length; i++)
			{
				int a = i < mine.Length ? int.Parse(mine[i]) : 0;
				int b = i < theirs.Length ? int.Parse(theirs[i]) : 0;
				if (a != b)
				{
					return a < b;
				}
			}
			return false;
		}

		private void OnVersionChecked(bool isUpToDate)
		{
			isOutDated = !isUpToDate;
			if (isOutDated)
			{
				Raise(OnVersionCheckFail);
				Raise(OnFailGettingDataFromEntry);
				return;
			}
			FindAdmin(MAINTENANCE, delegate(Storage storage) {
				MessageData maintenance = LANRITORApp42Plugin.Document<MessageData>(storage);
				if (maintenance == null)
				{
					maintenance = new MessageData();
				}
				if (maintenance.message == null)
				{
					maintenance.message = string.Empty;
				}
				ObscuredPrefs.SetBool("maintenance", maintenance.maintenance);
				ObscuredPrefs.SetString("maintenanceMessage", maintenance.message);
				if (maintenance.maintenance)
				{
					Raise(OnMaintenanceTrue);
					Raise(OnFailGettingDataFromEntry);
					return;
				}
				Raise(OnMaintenanceFalse);
				LoadData();
			}, FailEntry);
		}

		private void FailEntry(object data)
		{
			Debug.Log("entry data not loaded: " + data);
			Raise(OnFailGettingDataFromEntry);
		}

		private void LoadAnnouncement()
		{
			FindAdmin(ANNOUNCEMENT, delegate(Storage storage) {
				MessageData announcement = LANRITORApp42Plugin.Document<MessageData>(storage);
				if (announcement != null && !string.IsNullOrEmpty(announcement.message))
				{
					customMessage = announcement.message;
					Raise(OnServerMessageAvailable);
				}
			}, delegate(object data) {
				Debug.Log("announcement not loaded: " + data);
			});
		}

		#endregion

		#region DATA: rewards, cycle, player, leaderboard

		private void LoadData()
		{
			serverTime = LANRITORHelper.GetUTCTimeStampNow().ToString();
			sec = 0;
			FindAdmin(REWARDS, delegate(Storage storage) {
				RewardsData rewards = LANRITORApp42Plugin.Document<RewardsData>(storage);
				pot = "0";
				topTenReward = new double[TOP_TEN];
				if (rewards != null && rewards.pot != null)
				{
					pot = rewards.pot;
				}
				if (rewards != null && rewards.topTenReward != null)
				{
					Array.Copy(rewards.topTenReward, topTenReward, Math.Min(TOP_TEN, rewards.topTenReward.Length));
				}
				LoadCycle();
			}, FailLoad);
		}

		private void FailLoad(object data)
		{
			Debug.Log("leaderboard data not loaded: " + data);
			Raise(OnFailLeaderBoardFetch);
			if (isEntryLoad)
			{
				Raise(OnFailGettingDataFromEntry);
			}
		}

		private void LoadCycle()
		{
			FindAdmin(LANRITORApp42Plugin.COLLECTION_ADMIN_DATA_BITCOIN_REWARD_TRIGGER, delegate(Storage storage) {
				CycleData stored = LANRITORApp42Plugin.Document<CycleData>(storage);
				if (stored != null && !string.IsNullOrEmpty(stored.nextTrigger) && long.Parse(stored.nextTrigger) > long.Parse(serverTime))
				{
					SetCycle(stored);
				}
				else
				{
					StartNewCycle(stored);
				}
			}, FailLoad);
		}

		private void StartNewCycle(CycleData ended)
		{
			CycleData next = new CycleData();
			next.nextTrigger = (long.Parse(serverTime) + CYCLE_SECONDS).ToString();
			next.lastTrigger = ended == null ? string.Empty : ended.nextTrigger;
			if (string.IsNullOrEmpty(next.lastTrigger))
			{
				SaveCycle(next);
				return;
			}
			Find(LANRITORApp42PluginConfig.ScoreCollection, "cycle", next.lastTrigger, delegate(Storage storage) {
				List<ScoreData> scores = Ranked(storage);
				List<Winner> winners = new List<Winner>();
				for (int i = 0; i < scores.Count && i < TOP_TEN && scores[i].score > 0; i++)
				{
					Winner winner = new Winner();
					winner.uid = scores[i].uid;
					winner.rank = (i + 1).ToString();
					winner.price = topTenReward[i];
					winners.Add(winner);
				}
				next.winners = winners.ToArray();
				SaveCycle(next);
			}, FailLoad);
		}

		private void SaveCycle(CycleData next)
		{
			Save(LANRITORApp42PluginConfig.adminCollection[AppIndex], LANRITORApp42Plugin.DATA_CONTENT, next.dataContent, next, delegate(Storage storage) {
				SetCycle(next);
			}, FailLoad);
		}

		private void SetCycle(CycleData current)
		{
			cycle = current;
			ObscuredPrefs.SetString("currCycle", current.nextTrigger);
			LoadPlayer();
		}

		private void LoadPlayer()
		{
			string key = "uid";
			string value = ObscuredPrefs.GetString("uid");
			if (FB.IsLoggedIn)
			{
				key = "fbid";
				value = FB.UserId;
			}
			if (string.IsNullOrEmpty(value))
			{
				SetNoPlayer();
				LoadLeaderboard();
				return;
			}
			Find(LANRITORApp42PluginConfig.LPPlayerCollection, key, value, delegate(Storage storage) {
				if (storage == null)
				{
					SetNoPlayer();
					LoadLeaderboard();
					return;
				}
				KeepRecord(LANRITORApp42Plugin.Document<PlayerRecord>(storage));
				if (record.name == null)
				{
					record.name = string.Empty;
				}
				if (record.email == null)
				{
					record.email = string.Empty;
				}
				ObscuredPrefs.SetString("username", record.name);
				ObscuredPrefs.SetString("email", record.email);
				ObscuredPrefs.SetString("BitCoinWallet", string.IsNullOrEmpty(record.BitCoinWallet) ? NO_WALLET : record.BitCoinWallet);
				LoadScoreDocument();
			}, FailLoad);
		}

		private void SetNoPlayer()
		{
			record = null;
			hasPendingDailyLogin = false;
			playerScoreId = string.Empty;
			playerCurrentScore = 0;
			isDeletedFromCycle = false;
			// the sentinel the leaderboard's wallet reminder looks for, when no wallet is stored
			ObscuredPrefs.SetString("BitCoinWallet", Wallet());
		}

		private void LoadScoreDocument()
		{
			Find(LANRITORApp42PluginConfig.ScoreCollection, "uid", uid, delegate(Storage storage) {
				playerScoreId = string.Empty;
				playerCurrentScore = 0;
				isDeletedFromCycle = false;
				if (storage == null)
				{
					PlayerLoaded();
					return;
				}
				ScoreData score = LANRITORApp42Plugin.Document<ScoreData>(storage);
				playerScoreId = storage.GetJsonDocList()[0].GetDocId();
				if (score.cycle == nextTwoDaysTime)
				{
					playerCurrentScore = score.score;
					PlayerLoaded();
					return;
				}
				// A score of an ended cycle no longer counts; the ended cycle's winners are told once, here or, when the
				// menu does not listen yet, at its Init.
				isDeletedFromCycle = true;
				NotifyIfWinner(score.cycle);
				score.cycle = nextTwoDaysTime;
				score.score = 0;
				Save(LANRITORApp42PluginConfig.ScoreCollection, "uid", uid, score, delegate(Storage saved) {
					PlayerLoaded();
				}, FailLoad);
			}, FailLoad);
		}

		private void NotifyIfWinner(string endedCycle)
		{
			if (cycle.winners == null || cycle.lastTrigger != endedCycle)
			{
				return;
			}
			foreach (Winner winner in cycle.winners)
			{
				if (winner.uid == uid)
				{
					rank = winner.rank;
					price = winner.price;
					hasPendingTopTenNotice = true;
					Raise(OnNotifyUserHisPartOfTopTen);
				}
			}
		}

		private void PlayerLoaded()
		{
			Raise(OnSuccessGettingPlayerData);
			// the first load on a later UTC day than the last login; none for a banned player, whose record is not saved
			hasPendingDailyLogin = !isBanned && record.lastLogin / DAY_SECONDS < LANRITORHelper.GetUTCTimeStampNow() / DAY_SECONDS;
			if (hasPendingDailyLogin)
			{
				Raise(OnGiveDailyLogin);
			}
			LoadLeaderboard();
		}

		private void LoadLeaderboard()
		{
			Find(LANRITORApp42PluginConfig.ScoreCollection, "cycle", nextTwoDaysTime, delegate(Storage storage) {
				List<ScoreData> scores = Ranked(storage);
				myRank = string.Empty;
				myRewardForTop100 = 0;
				for (int i = 0; i < scores.Count; i++)
				{
					// as the rows and the winners, a player with 0 points has no rank
					if (scores[i].uid == uid && scores[i].score > 0)
					{
						myRank = (i + 1).ToString();
						myRewardForTop100 = i < TOP_TEN ? topTenReward[i] : 0;
					}
				}
				// the wallet panel's prize pool and current price: the cycle's pot, and the reward at the player's rank
				// in whole bits, as the leaderboard shows it
				GameSettings settings = new GameSettings();
				settings.SetPricePool(pot);
				settings.SetCurrentPrice(Math.Floor(myRewardForTop100).ToString());
				LoadRows(scores, new LeaderBoardEntry[Math.Min(TOP_TEN, scores.Count)], 0);
			}, FailLoad);
		}

		// Fills the rows one by one with the name, Facebook id and wallet of their player records.
		private void LoadRows(List<ScoreData> scores, LeaderBoardEntry[] rows, int index)
		{
			if (index == rows.Length)
			{
				LeaderboardLoaded(rows);
				return;
			}
			Find(LANRITORApp42PluginConfig.LPPlayerCollection, "uid", scores[index].uid, delegate(Storage storage) {
				PlayerRecord player = LANRITORApp42Plugin.Document<PlayerRecord>(storage);
				LeaderBoardEntry row = new LeaderBoardEntry();
				row.uid = scores[index].uid;
				row.score = scores[index].score.ToString();
				row.rank = (index + 1).ToString();
				row.pot = topTenReward[index].ToString();
				if (player != null)
				{
					row.name = player.name;
					row.FBId = player.fbid;
					row.BitcoinWallet = player.BitCoinWallet;
				}
				rows[index] = row;
				LoadRows(scores, rows, index + 1);
			}, FailLoad);
		}

		private void LeaderboardLoaded(LeaderBoardEntry[] rows)
		{
			leaderboards = rows;
			isEmptyLeaderboards = rows.Length == 0;
			isLeaderBoardLoaded = true;
			isSuccessGettingLeaderboard = true;
			checkLeaderBoardOnce = true;
			Raise(OnFinishGettingTopTen);
			FBManager.Instance.LoadLeaderBoardPictures(rows);
			Raise(OnSuccessLeaderBoardFetch);
			if (isEntryLoad)
			{
				LoadAnnouncement();
			}
		}

		#endregion

		#region SAVING

		private void SavePlayerRecord(Action onSaved, H onFail)
		{
			bool isNew = record == null;
			PlayerRecord player = isNew ? NewRecord(null, null, null) : record;
			player.name = ObscuredPrefs.GetString("username");
			player.email = ObscuredPrefs.GetString("email");
			player.BitCoinWallet = Wallet();
			SaveRecord(player, delegate(Storage storage) {
				KeepRecord(player);
				if (isNew)
				{
					isCreatedPlayer = true;
				}
				onSaved();
			}, onFail);
		}

		// The whole record is written, so a ban known at the load or set by the backend since is kept: such a record is not
		// saved (onFail). A known ban, too, fails with the backend's answer, as every result comes after the caller's steps.
		private void SaveRecord(PlayerRecord player, Action<Storage> onSaved, H onFail)
		{
			Find(LANRITORApp42PluginConfig.LPPlayerCollection, "uid", player.uid, delegate(Storage storage) {
				PlayerRecord stored = LANRITORApp42Plugin.Document<PlayerRecord>(storage);
				if (player.banned || stored != null && stored.banned)
				{
					player.banned = true;
					onFail("the player is banned");
					return;
				}
				Save(LANRITORApp42PluginConfig.LPPlayerCollection, "uid", player.uid, player, onSaved, onFail);
			}, onFail);
		}

		private void SaveScoreDocument(int score, Action onSaved, H onFail)
		{
			ScoreData document = new ScoreData();
			document.uid = uid;
			document.cycle = nextTwoDaysTime;
			document.score = Math.Max(score, playerCurrentScore);
			Save(LANRITORApp42PluginConfig.ScoreCollection, "uid", uid, document, delegate(Storage storage) {
				playerScoreId = storage.GetJsonDocList()[0].GetDocId();
				playerCurrentScore = document.score;
				onSaved();
			}, onFail);
		}

		// The player's record, whose uid the prefs keep to find it at the next load.
		private void KeepRecord(PlayerRecord player)
		{
			record = player;
			ObscuredPrefs.SetString("uid", player.uid);
		}

		private PlayerRecord NewRecord(string name, string email, string wallet)
		{
			PlayerRecord player = new PlayerRecord();
			player.uid = Guid.NewGuid().ToString("N");
			player.name = name;
			player.email = email;
			player.BitCoinWallet = wallet;
			player.fbid = string.Empty;
			player.lastLogin = LANRITORHelper.GetUTCTimeStampNow();
			return player;
		}

		private static string Wallet()
		{
			string wallet = ObscuredPrefs.GetString("BitCoinWallet");
			return string.IsNullOrEmpty(wallet) ? NO_WALLET : wallet;
		}

		#endregion

		#region BACKEND PLUMBING

		private int AppIndex
		{
			get { return (int)(isqabuild ? LANRITORApp42PluginConfig.APPS.OH_CROP_QA : LANRITORApp42PluginConfig.APPS.OH_CROP); }
		}

		private string AdminUserName
		{
			get { return LANRITORApp42PluginConfig.adminUserName[AppIndex]; }
		}

		// The admin document of this dataContent, or null when there is none.
		private void FindAdmin(string dataContent, Action<Storage> onResult, H onFail)
		{
			Find(LANRITORApp42PluginConfig.adminCollection[AppIndex], LANRITORApp42Plugin.DATA_CONTENT, dataContent, onResult, onFail);
		}

		// The documents with key = value, or null when there are none.
		private void Find(string collection, string key, string value, Action<Storage> onResult, H onFail)
		{
			LANRITORApp42Plugin.FindUserDataOrNull(AdminUserName, AppIndex, string.Empty, collection, key, value, onResult, onFail);
		}

		private void Save(string collection, string key, string value, object document, Action<Storage> onSaved, H onFail)
		{
			LANRITORApp42Plugin.UpdateOrInsertUserDataByKeyValue(AdminUserName, AppIndex, string.Empty, collection, key, value, JsonWriter.Serialize(document), delegate(object data) {
				onSaved((Storage)data);
			}, onFail);
		}

		// The score documents, highest score first.
		private static List<ScoreData> Ranked(Storage storage)
		{
			List<ScoreData> scores = new List<ScoreData>();
			if (storage != null)
			{
				foreach (Storage.JSONDocument document in storage.GetJsonDocList())
				{
					scores.Add(JsonReader.Deserialize<ScoreData>(document.GetJsonDoc()));
				}
			}
			return scores.OrderByDescending(delegate(ScoreData score) {
				return score.score;
			}).ToList();
		}

		internal static void Raise(Action handlers)
		{
			if (handlers != null)
			{
				handlers();
			}
		}

		#endregion

		#region DOCUMENTS

		private class PlayerRecord
		{
			public string uid;
			public string name;
			public string email;
			public string BitCoinWallet;
			public string fbid;
			public bool banned;
			public long lastLogin;
		}

		private class ScoreData
		{
			public string uid;
			public string cycle;
			public int score;
		}

		// the maintenance and the announcement documents
		private class MessageData
		{
			public bool maintenance;
			public string message;
		}

		private class RewardsData
		{
			public string pot;
			public double[] topTenReward;
		}

		private class CycleData : AdminDataContentBitcoinNextTrigger
		{
			public string lastTrigger;
			public Winner[] winners;
		}

		private class Winner
		{
			public string uid;
			public string rank;
			public double price;
		}

		#endregion
	}
}
