/*
 * Runs the game against the online WWW folder and the in-process App42Backend, then checks the
 * menu, leaderboard, game-over save, Facebook and purchase flows. Admin, player and score records
 * are seeded in the ALIENS database before the splash's entry load. Seed JSON is written with
 * single quotes, which Insert turns into double quotes, and Doc reads back the first document
 * matching a key, so the asserts see what the game wrote. Menu starts the host and calls Splash,
 * Revisit restarts through the menu's RestartApp, and Play with GameOver drives a run up to the
 * score save.
 */
using System;
using aswangapocalypse;
using CodeStage.AntiCheat.ObscuredTypes;
using com.shephertz.app42.paas.sdk.csharp;
using Example;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The online jobs, run as the example runs online: the WWW folder answers the online check and the App42
	/// stand-in holds what the server would (seeded before the splash's entry load), then the menu's and the
	/// game's buttons.
	/// </summary>
	public class OnlineTests : ConsoleLog
	{
		// ---- the backend stand-in: database "ALIENS" of the game's app ----

		static App42Backend Backend { get { return App42Backend.ForApp(LANRITORApp42PluginConfig.apiKeys[(int)LANRITORApp42PluginConfig.APPS.OH_CROP]); } }
		/// <summary>
		/// The admin collection holds records told apart by dataContent: announcement, rewards,
		/// bitcoinRewardTrigger, clientVersion and maintenance.
		/// </summary>
		static readonly string Admin = LANRITORApp42PluginConfig.adminCollection[(int)LANRITORApp42PluginConfig.APPS.OH_CROP];
		static readonly string Players = LANRITORApp42PluginConfig.LPPlayerCollection;
		static readonly string Scores = LANRITORApp42PluginConfig.ScoreCollection;
		/// <summary>
		/// This is set once when the class is first used, so every timestamp built here is relative
		/// to the same moment, including the lastLogin check against Now.
		/// </summary>
		static readonly long Now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// the cycle that Cycle() stores: it ends a day from now
		static readonly string CycleEnd = (Now + 86400).ToString();

		// JSON written with ' for "
		static void Insert(string collection, string json)
		{
			// Because every ' becomes ", seed values cannot contain an apostrophe.
			Backend.InsertDocument("ALIENS", collection, json.Replace('\'', '"'));
		}

		static JObject Doc(string collection, string key, string value)
		{
			// Only the first match is read. Indexing [0] means an empty result fails the test, so
			// a missing record shows up as a failure here.
			return JObject.Parse(Backend.FindDocumentByKeyValue("ALIENS", collection, key, value).GetJsonDocList()[0].GetJsonDoc());
		}

		static void Cycle()
		{
			// nextTrigger is the cycle's end, stored as a string of Unix seconds.
			Insert(Admin, "{'dataContent':'bitcoinRewardTrigger','nextTrigger':'" + CycleEnd + "'}");
		}

		// A player record and its score in the current cycle (or the one given).
		static void Player(string uid, string name, int score, string cycle = null)
		{
			// The email, wallet and fbid are empty and lastLogin is now. As the Facebook test's
			// 700 + 100 = 800 shows, no daily-login reward is then due.
			Insert(Players, "{'uid':'" + uid + "','name':'" + name + "','email':'','BitCoinWallet':'','fbid':'','lastLogin':" + Now + "}");
			// The score record is keyed by uid and tagged with the cycle end it counts toward.
			Insert(Scores, "{'uid':'" + uid + "','cycle':'" + (cycle ?? CycleEnd) + "','score':" + score + "}");
		}

		// ---- driving the game ----

		static void Do(params string[] lines)
		{
			// Commands run in the given order, each finishing before the next starts.
			foreach (string line in lines)
				Host.Command(line);
		}

		// The splash (seed runs before its entry load), its animation event, then the menu.
		static MainMenuView Menu(Action seed = null, bool online = true)
		{
			// The online folder answers the game's online check; the offline folder makes the game
			// run offline.
			Host.Start(Host.GAME, null, online ? Host.OnlineFolder : Host.OfflineFolder);
			if (seed != null)
				seed();
			return Splash();
		}

		// App42 may answer on following frames: the frames after the splash's end let the menu load its data.
		static MainMenuView Splash()
		{
			// Three frames pass before the animation event, and the 40 after it give App42 answers
			// time to arrive before the menu is read.
			Do("frames 3", "call AnimatorEndLoadLevel.LoadNextScene", "frames 40");
			return (MainMenuView)Host.Active("MainMenuView");
		}

		// The menu's OK restarts the app (scene 0): the next menu visit.
		static MainMenuView Revisit()
		{
			// RestartApp reloads scene 0, and one frame lets that happen before the splash steps
			// again.
			Do("call MainMenuView.RestartApp", "frames 1");
			return Splash();
		}

		static void Click(string method)
		{
			Host.Command("call MainMenuView." + method);
		}

		static UIHudView Play()
		{
			// Five frames let the game scene and its HUD load.
			Do("call MainMenuView.ClickPlay", "frames 5");
			return (UIHudView)Host.Active("UIHudView");
		}

		// Score, die and decline the continue: the game-over save.
		static UIHudView GameOver(int score, UIHudView hud = null)
		{
			hud = hud ?? Play();
			// ViewLerpScore sets the run's score and OnGameOver(0) ends the run. OnClickNo
			// declines the continue, which starts the save.
			hud.ViewLerpScore(score);
			hud.OnGameOver(0);
			Do("call UIHudView.OnClickNo", "frames 5");
			return hud;
		}

		static T Row<T>(UIGrid grid, int index) where T : Component
		{
			return grid.transform.GetChild(index).GetComponent<T>();
		}

		// ---- the jobs ----

		[Fact]
		public void EntryLoadGoesOnOnlineStraightToTheMenuOfflineAndShowsTheAnnouncement()
		{
			Menu(null, false);
			Assert.True(BitCoinManager.isOffline);
			Assert.Equal("", BitCoinManager.Instance.nextTwoDaysTime);

			MainMenuView menu = Menu(() => Insert(Admin, "{'dataContent':'announcement','message':'Double coins this week!'}"));
			Assert.False(BitCoinManager.isOffline || BitCoinManager.isOutDated);
			Assert.True(BitCoinManager.isSuccessGettingLeaderboard);
			Assert.Equal("Announcement", menu.headerTitle.text);
			Assert.Equal("Double coins this week!", menu.videoWatchMessage.text);
			Assert.Null(GameObject.Find("LoadingScreen"));
			NoExceptionLogged();
		}

		[Fact]
		public void GameOverSavesTheScoreOrAsksForANameAndTheWalletPanelSaves()
		{
			Menu(() => { Cycle(); ObscuredPrefs.SetString("username", "Juan"); });
			UIHudView hud = Play();
			bool blockShown = false;
			// The handler records whether the saving block was visible when the save started.
			// After the save it must be hidden again.
			BitCoinManager.OnStartSaveScore += () => blockShown = hud.savingBlock.activeSelf;
			GameOver(120, hud);
			Assert.True(blockShown);
			Assert.False(hud.savingBlock.activeSelf || hud.failSaveWindow.activeSelf);
			// The game picked its own uid, so the record is found by name and its uid then leads
			// to the score.
			JObject me = Doc(Players, "name", "Juan");
			Assert.Equal(120, (int)Doc(Scores, "uid", (string)me["uid"])["score"]);
			Assert.Equal(CycleEnd, (string)Doc(Scores, "uid", (string)me["uid"])["cycle"]);

			// This start seeds no username, so the game over shows the name form before saving.
			Menu(Cycle);
			hud = GameOver(80);
			Assert.True(hud.usernameSetupPage.activeSelf);
			// The name and wallet typed into the HUD form are saved along with the score of 80.
			Do("set UIHudView.username.value Maria", "set UIHudView.bitcoinWallet.value 1MariaWallet", "call UIHudView.SaveData", "frames 5");
			Assert.False(hud.usernameSetupPage.activeSelf);
			me = Doc(Players, "name", "Maria");
			Assert.Equal("1MariaWallet", (string)me["BitCoinWallet"]);
			Assert.Equal(80, (int)Doc(Scores, "uid", (string)me["uid"])["score"]);

			// Back at the menu, the wallet panel's save updates the same player record and leaves
			// the score at 80.
			Do("call UIHudView.OnMainMenu", "frames 5");
			MainMenuView menu = (MainMenuView)Host.Active("MainMenuView");
			Click("ClickBitCoinSetUp");
			Click("ClickOKNotif");
			Do("set BitCoinDisplayView.myBitCoinWallet.value 1NewWallet", "call BitCoinDisplayView.SaveBitCoinWallet", "frames 5");
			Assert.Equal("Bit Coin Wallet Saved.", menu.videoWatchMessage.text);
			Assert.Equal("1NewWallet", (string)Doc(Players, "name", "Maria")["BitCoinWallet"]);
			Assert.Equal(80, (int)Doc(Scores, "uid", (string)me["uid"])["score"]);
			NoExceptionLogged();
		}

		[Fact]
		public void LeaderboardOpensWhenLoadedWithRowsPotOwnRankAndCountdown()
		{
			MainMenuView menu = Menu(null, false);
			// Offline, the leaderboard button stays disabled and the loading indicator stays on,
			// so clicking opens nothing.
			Assert.False(menu.leaderBoardBtn.isEnabled);
			Assert.True(menu.loading.activeSelf);
			Click("ClickLeaderBoard");
			Assert.False(menu.leaderBoard.activeSelf);

			menu = Menu(() => {
				Cycle();
				// topTenReward lists rewards by rank. The third entry, 200.7, is shown as 200
				// bits.
				Insert(Admin, "{'dataContent':'rewards','pot':'0.0125','topTenReward':[500,300,200.7]}");
				Player("a", "Ana Cruz", 300);
				Player("b", "Ben", 200);
				Player("me", "Juan", 100);
				// The 0-point player gets no row, so the grid holds three rows, not four.
				Player("z", "Zed", 0);
				// The uid me makes this player the one at rank 3 with 100 points.
				ObscuredPrefs.SetString("uid", "me");
			});
			Assert.True(menu.leaderBoardBtn.isEnabled);
			Assert.False(menu.loading.activeSelf);
			Click("ClickLeaderBoard");
			// No wallet is set, so the first open shows the setup reminder, and OK then shows the
			// board.
			Assert.StartsWith("Please make sure to complete your Bitcoin setup.", menu.videoWatchMessage.text);
			Click("ClickOKNotif");
			Assert.True(menu.leaderBoard.activeSelf);
			Do("frames 5");
			LeaderBoardView board = (LeaderBoardView)Host.Active("LeaderBoardView");
			Assert.Equal(3, board.parentGrid.transform.childCount);
			LeaderBoardItem first = Row<LeaderBoardItem>(board.parentGrid, 0);
			// Only the first word of the stored name is shown.
			Assert.Equal("Ana", first.name.text);
			Assert.Equal("300 pts", first.score.text);
			Assert.Equal("500 bits", first.currentPot.text);
			Assert.Equal("1", first.rank.text);
			Assert.Equal("200 bits", Row<LeaderBoardItem>(board.parentGrid, 2).currentPot.text);
			Assert.Equal("Reward: 12 bits", board.potMoney.text);
			Assert.Equal("3. ", board.playerRank.text);
			Assert.Equal("Juan", board.YourName.text);
			Assert.Equal("100 pts", board.playerScore.text);
			Assert.Equal("200 bits", board.playerReward.text);
			// The cycle ends 86400 seconds after Now, so a moment later the countdown reads 0
			// days, 23 hours, 59 minutes. The seconds are left out of the check.
			Assert.StartsWith("Time Remaining: 00d:23h:59m:", board.timeRemaining.text);

			// the wallet panel: the pot and the player's reward
			Click("ClickBitCoinSetUp");
			Click("ClickOKNotif");
			BitCoinDisplayView wallet = (BitCoinDisplayView)Host.Active("BitCoinDisplayView");
			Assert.Equal("0.0125", wallet.pricePool.text);
			// The panel shows the player's rank-3 reward, 200.
			Assert.Equal("200", wallet.currentPrice.text);
			NoExceptionLogged();
		}

		[Fact]
		public void ACycleEndTellsItsWinnerOnceInTheMenuAndTheNextCycleStartsUnranked()
		{
			// The cycle ended a minute ago, and both players' scores are tagged with it.
			string ended = (Now - 60).ToString();
			MainMenuView menu = Menu(() => {
				Insert(Admin, "{'dataContent':'rewards','pot':'0.0125','topTenReward':[500,300]}");
				Insert(Admin, "{'dataContent':'bitcoinRewardTrigger','nextTrigger':'" + ended + "'}");
				Player("a", "Ana", 300, ended);
				Player("me", "Juan", 100, ended);
				ObscuredPrefs.SetString("uid", "me");
			});
			// With 100 points behind the leader's 300, the player ranked 2 and gets the second
			// topTenReward entry, 300.
			Assert.Equal("Congratulations! You were rank 2 on the last Leaderboard cylce! 300 bits will be rewarded within 5 working days if you have a valid Bitcoin address.", menu.videoWatchMessage.text);
			Assert.True(menu.payoutButton.activeSelf);
			// Once the ended cycle is reported, the player's score record reads 0.
			Assert.Equal(0, (int)Doc(Scores, "uid", "me")["score"]);

			// a 0-point player has no rank and no reward
			Click("ClickOKNotif");
			Click("ClickLeaderBoard");
			Click("ClickOKNotif");
			Do("frames 5");
			LeaderBoardView board = (LeaderBoardView)Host.Active("LeaderBoardView");
			Assert.Equal("", board.playerRank.text);
			Assert.Equal("none", board.playerReward.text);

			// The winner message shows only once: the next visit has no notification.
			menu = Revisit();
			Assert.False(menu.videoWatchNotification.activeSelf);
			NoExceptionLogged();
		}

		[Fact]
		public void PlayerRecordIsCreatedOnTheFirstSaveUpdatedFromTheProfileAndRewardsTheAccountAndDailyLogin()
		{
			// another player of the same name: the record is found by the uid kept in the prefs, not by the name
			MainMenuView menu = Menu(() => { Cycle(); Player("other", "Juan", 300); });
			Click("ClickUserNameSetup");
			Click("ClickOKNotif");
			Do("set MainMenuView.username.value Juan", "set MainMenuView.email.value juan@example.com");
			Click("ClickSaveEntryData");
			Do("frames 5");
			Assert.Equal("Player data saved.", menu.videoWatchMessage.text);
			// The uid is the one the game created, not the other record's, even though the names
			// match.
			string uid = BitCoinManager.uid;
			Assert.NotEqual("other", uid);
			Assert.Equal(0, (int)Doc(Scores, "uid", uid)["score"]);

			// The next visit grants the account-creation bonus, taking the coins from 0 to 100.
			menu = Revisit();
			Assert.Equal(uid, BitCoinManager.uid);
			Assert.Equal(0, BitCoinManager.Instance.playerCurrentScore);
			Assert.Equal("Account Created! You've been awarded 100 bonus coins!", menu.videoWatchMessage.text);
			Assert.Equal(100, ObscuredPrefs.GetInt("InventoryCoins"));
			Click("ClickOKNotif");
			Click("ClickUserNameSetup");
			Click("ClickOKNotif");
			Assert.Equal("juan@example.com", menu.email.value);
			Do("set MainMenuView.email.value juan@mail.example");
			Click("ClickSaveEntryData");
			Do("frames 5");
			Assert.Equal("Player data saved.", menu.videoWatchMessage.text);
			Assert.Equal("juan@mail.example", (string)Doc(Players, "uid", uid)["email"]);

			// A fresh start with a record last seen a day ago earns the daily 100 and moves
			// lastLogin to Now or later. A revisit then pays nothing more.
			menu = Menu(() => {
				Cycle();
				Insert(Players, "{'uid':'me','name':'Juan','lastLogin':" + (Now - 86400) + "}");
				ObscuredPrefs.SetString("uid", "me");
			});
			Assert.Equal("Welcome back! Here's 100 coins on the house!", menu.videoWatchMessage.text);
			Assert.Equal(100, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.True((long)Doc(Players, "uid", "me")["lastLogin"] >= Now);
			menu = Revisit();
			Assert.Equal(100, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.False(menu.videoWatchNotification.activeSelf);
			NoExceptionLogged();
		}

		[Fact]
		public void FacebookConnectsLogsOutSharesAndInvites()
		{
			MainMenuView menu = Menu(() => { Cycle(); Player("me", "Juan", 0); ObscuredPrefs.SetString("uid", "me"); ObscuredPrefs.SetInt("InventoryCoins", 700); });
			// The first login is set to be cancelled, so the player stays logged out and no
			// overlay is left.
			FB.StandInCancelNextLogin = true;
			Click("OnClickLogout");
			Do("frames 1");
			Assert.False(FB.IsLoggedIn);
			Assert.Null(GameObject.Find("LoadingScreen"));
			Click("OnClickLogout");
			// The second click logs in, and the overlay shows until the login finishes within 20
			// frames.
			Assert.NotNull(GameObject.Find("LoadingScreen"));
			Do("frames 20");
			Assert.True(FB.IsLoggedIn);
			Assert.Null(GameObject.Find("LoadingScreen"));
			Assert.Equal("Linked to Facebook! You've been awarded 100c!", menu.videoWatchMessage.text);
			// Linking stores the Facebook user id in the player record and pays 100 coins: 700 +
			// 100 = 800.
			Assert.Equal(FB.UserId, (string)Doc(Players, "uid", "me")["fbid"]);
			Assert.Equal(800, ObscuredPrefs.GetInt("InventoryCoins"));

			Click("ShareFBScore");
			Click("ClickShop");
			Do("frames 1", "call WardrobeItemUI.OnClickButton");
			Assert.Equal("You bought Casual Wear.", menu.videoWatchMessage.text);
			// The share and the purchase each post once. Splitting the log on the post marker
			// gives 3 pieces for those 2 posts.
			Assert.Equal(3, log.ToString().Split("facebook post: ").Length);
			Click("ShareAchievement");
			Assert.Equal("Thanks for sharing! You've been awarded 20 bonus coins!", menu.videoWatchMessage.text);
			// Starting from 800, the 750-coin item and the 20 for sharing leave 70.
			Assert.Equal(800 - 750 + 20, ObscuredPrefs.GetInt("InventoryCoins"));

			// The host's friends command supplies two friends to invite.
			Do("friends Ana Ben");
			Click("ClickInviteFriends");
			Click("InviteFriends");
			Assert.Equal("Thanks for inviting friends. count: 2", menu.videoWatchMessage.text);
			Click("ClickOKNotif");
			// Two invites open only the first reward button.
			Assert.True(menu.inviteRewardBtn1.GetComponent<BoxCollider>().enabled);
			Assert.False(menu.inviteRewardBtn2.GetComponent<BoxCollider>().enabled);
			Click("ClaimInviteFriendsReward1");
			Assert.Equal("You Receive 200c for inviting 2 friends on facebook", menu.videoWatchMessage.text);

			Click("OnClickLogout");
			Assert.False(FB.IsLoggedIn);
			Assert.Equal("You have been logged out of Facebook.", menu.videoWatchMessage.text);
			NoExceptionLogged();
		}

		[Fact]
		public void AFacebookSignInWithoutARecordCreatesThePlayerFromTheMenuAndFromTheGameOverForm()
		{
			// With no player record, signing in through Facebook creates one named from the
			// Facebook profile and stores its uid in the prefs.
			MainMenuView menu = Menu(Cycle);
			Click("OnClickLogout");
			Do("frames 10");
			JObject me = Doc(Players, "fbid", FB.UserId);
			Assert.Equal("Test User", (string)me["name"]);
			Assert.Equal((string)me["uid"], ObscuredPrefs.GetString("uid"));
			Assert.Equal("Account created via Facebook. You have been rewarded 200 bonus coins!", menu.videoWatchMessage.text);
			Assert.Equal(200, ObscuredPrefs.GetInt("InventoryCoins"));

			Menu(Cycle);
			UIHudView hud = GameOver(80);
			// The same sign-in from the game-over form fills the name field with the first name
			// only and leaves no saving block up.
			Do("call UIHudView.LoginFB", "frames 10");
			me = Doc(Players, "fbid", FB.UserId);
			Assert.Equal((string)me["uid"], ObscuredPrefs.GetString("uid"));
			Assert.Equal("Test", hud.username.value);
			Assert.False(hud.savingBlock.activeSelf);
			// SaveData stores the 80, and back at the menu the creation bonus message shows.
			Do("call UIHudView.SaveData", "call UIHudView.OnMainMenu", "frames 10");
			Assert.Equal(80, (int)Doc(Scores, "uid", (string)me["uid"])["score"]);
			Assert.Equal("Account created via Facebook. You have been rewarded 200 bonus coins!", ((MainMenuView)Host.Active("MainMenuView")).videoWatchMessage.text);
			NoExceptionLogged();
		}

		[Fact]
		public void BuyCoinsPaysOnlyAPaidPurchase()
		{
			MainMenuView menu = Menu(Cycle);
			// Without a paid mark, the purchase pays nothing, shows no notification and logs its
			// product id.
			Click("BuyCoins");
			Assert.Equal(0, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.False(menu.videoWatchNotification.activeSelf);
			Assert.Contains("purchase not paid: coins750", log.ToString());

			// Once coins750 is marked paid, the next BuyCoins credits 750 coins.
			Unibiller.StandInMarkPaid("coins750");
			Click("BuyCoins");
			Assert.Equal("Thank you for purchasing 750 coins!", menu.videoWatchMessage.text);
			Assert.Equal(750, ObscuredPrefs.GetInt("InventoryCoins"));
			NoExceptionLogged();
		}

		[Fact]
		public void BannedPlayerSeesTheBanPanelAndNoScoreIsSaved()
		{
			MainMenuView menu = Menu(() => {
				Cycle();
				// The record is banned and its lastLogin of 0 is long past, yet the ban panel
				// shows and no reward does.
				Insert(Players, "{'uid':'me','name':'Juan','banned':true,'lastLogin':0}");
				Insert(Scores, "{'uid':'me','cycle':'" + CycleEnd + "','score':50}");
				ObscuredPrefs.SetString("uid", "me");
			});
			Assert.True(menu.bannedPlayer.activeSelf);
			Assert.False(menu.videoWatchNotification.activeSelf);
			Assert.Equal(0, ObscuredPrefs.GetInt("InventoryCoins"));
			Click("ClickUserNameSetup");
			Assert.False(menu.videoWatchNotification.activeSelf || menu.usernameSetup.activeSelf);
			// The game-over save is refused, so the stored 50 stays.
			GameOver(120);
			Assert.Equal(50, (int)Doc(Scores, "uid", "me")["score"]);
			NoExceptionLogged();
		}

		// ---- the rules the jobs rest on ----

		[Fact]
		public void OnlyAClientOlderThanTheStoredVersionMustUpdate()
		{
			// Each stored version is later than the client's 0.0.1, so each one forces the update
			// notice and Escape opens no back page.
			foreach (string stored in new[] { "0.0.2", "0.0.10", "1" })
			{
				MainMenuView menu = Menu(() => Insert(Admin, "{'dataContent':'clientVersion','win_ver':'" + stored + "'}"));
				Assert.True(BitCoinManager.isOutDated);
				Assert.Equal("New version is available. Please download the update.", menu.videoWatchMessage.text);
				Assert.True(menu.notifOKButtonWithHyperlink.activeSelf);
				Do("key Escape", "frames 1");
				Assert.False(menu.backButtonPage.activeSelf);
			}
			// A stored version equal to the client's needs no update: the leaderboard loads and
			// Escape opens the back page.
			MainMenuView current = Menu(() => Insert(Admin, "{'dataContent':'clientVersion','win_ver':'0.0.1'}"));
			Assert.False(BitCoinManager.isOutDated);
			Assert.True(BitCoinManager.isSuccessGettingLeaderboard);
			Do("key Escape", "frames 1");
			Assert.True(current.backButtonPage.activeSelf);
		}

		[Fact]
		public void ServerMaintenanceHoldsTheMenuUntilItEnds()
		{
			MainMenuView menu = Menu(() => Insert(Admin, "{'dataContent':'maintenance','maintenance':true,'message':'Back at noon.'}"));
			Assert.Equal("Back at noon.", menu.videoWatchMessage.text);
			Assert.True(menu.maintenanceButton.activeSelf);
			Assert.False(BitCoinManager.isSuccessGettingLeaderboard);
			Do("key Escape", "frames 1");
			Assert.False(menu.backButtonPage.activeSelf);

			// The maintenance record is cleared in the backend while the menu is held. OK then
			// restarts to the splash, and the next load finds no maintenance.
			Backend.SaveOrUpdateDocumentByKeyValue("ALIENS", Admin, "dataContent", "maintenance", "{\"dataContent\":\"maintenance\",\"maintenance\":false}");
			Click("ClickOKNotif");
			Do("frames 1");
			Assert.Single(Engine.ActiveComponents(typeof(AnimatorEndLoadLevel)));
			menu = Splash();
			Assert.False(menu.videoWatchNotification.activeSelf);
			Assert.True(BitCoinManager.isSuccessGettingLeaderboard);
		}

		[Fact]
		public void ABanTheServerSetsAfterTheLoadFailsTheSaveAndIsKept()
		{
			Menu(() => { Cycle(); Player("me", "Juan", 50); ObscuredPrefs.SetString("uid", "me"); });
			UIHudView hud = Play();
			// The ban is set after the menu's load, so the game only meets it when saving.
			Backend.SaveOrUpdateDocumentByKeyValue("ALIENS", Players, "uid", "me", "{\"uid\":\"me\",\"name\":\"Juan\",\"banned\":true}");
			GameOver(120, hud);
			Assert.True(hud.failSaveWindow.activeSelf);
			Assert.False(hud.savingBlock.activeSelf);
			Assert.Equal(50, (int)Doc(Scores, "uid", "me")["score"]);
			Assert.True((bool)Doc(Players, "uid", "me")["banned"]);

			// a retry tries once more: the failure shows again, and no retry follows by itself
			Do("call UIHudView.RetrySave", "frames 5");
			Assert.True(hud.failSaveWindow.activeSelf && !hud.savingBlock.activeSelf);
			// DontRetrySave closes the window, and 1500 frames pass with no retry or block
			// showing.
			Do("call UIHudView.DontRetrySave", "frames 1500");
			Assert.False(hud.failSaveWindow.activeSelf || hud.savingBlock.activeSelf);
			Do("call UIHudView.OnMainMenu", "frames 5");
			// Back at the menu, the ban found during the save is shown.
			Assert.True(((MainMenuView)Host.Active("MainMenuView")).bannedPlayer.activeSelf);
			NoExceptionLogged();
		}

		[Fact]
		public void TheInGameFormRefusesANameHoldingAListedWordOnly()
		{
			Menu(Cycle);
			UIHudView hud = GameOver(80);
			// A name with a listed word inside other letters is refused: the form stays open with
			// its required mark and no username pref is written.
			Do("set UIHudView.username.value xB1tchx", "call UIHudView.SaveData");
			Assert.True(hud.usernameSetupPage.activeSelf && hud.requiredFieldMark.activeSelf);
			Assert.False(ObscuredPrefs.HasKey("username"));
			// "an" is part of listed words, but holds none
			Do("set UIHudView.username.value An", "call UIHudView.SaveData", "frames 5");
			Assert.False(hud.usernameSetupPage.activeSelf);
			Assert.Equal("An", ObscuredPrefs.GetString("username"));
			Assert.Equal(80, (int)Doc(Scores, "uid", (string)Doc(Players, "name", "An")["uid"])["score"]);
		}

		[Fact]
		public void ThePlayerWithoutAWalletIsRemindedOncePerVisit()
		{
			// With no wallet set, the reminder shows only on the first leaderboard open of this
			// visit.
			MainMenuView menu = Menu(Cycle);
			Click("ClickLeaderBoard");
			Assert.StartsWith("Please make sure to complete your Bitcoin setup.", menu.videoWatchMessage.text);
			Assert.False(menu.leaderBoard.activeSelf);
			Click("ClickOKNotif");
			Assert.True(menu.leaderBoard.activeSelf);
			Click("ClickClose");
			Click("ClickLeaderBoard");
			Assert.True(menu.leaderBoard.activeSelf && !menu.videoWatchNotification.activeSelf);

			// With a wallet saved, the next visit skips the reminder.
			ObscuredPrefs.SetString("BitCoinWallet", "1JuanWallet");
			menu = Revisit();
			Click("ClickLeaderBoard");
			Assert.True(menu.leaderBoard.activeSelf && !menu.videoWatchNotification.activeSelf);
		}

		[Fact]
		public void InviteRewardsOpenAt2And5And10InvitesOnceEach()
		{
			// The player has 4 invites, and the first reward (at 2 invites) is already claimed.
			MainMenuView menu = Menu(() => { ObscuredPrefs.SetInt("invitefriends", 4); ObscuredPrefs.SetBool("reward1", true); });
			GameObject[] buttons = { menu.inviteRewardBtn1, menu.inviteRewardBtn2, menu.inviteRewardBtn3 };
			// The three buttons are read as a string of 1 for an enabled collider and 0 otherwise,
			// in the order of rewards 1, 2 and 3.
			Func<string> open = () => string.Concat(Array.ConvertAll(buttons, b => b.GetComponent<BoxCollider>().enabled ? "1" : "0"));
			Click("ClickInviteFriends");
			Assert.Equal("000", open());
			ObscuredPrefs.SetInt("invitefriends", 5);
			Click("ClickInviteFriends");
			// Five invites open the second button, ten also open the third, and claiming the third
			// closes it again.
			Assert.Equal("010", open());
			ObscuredPrefs.SetInt("invitefriends", 10);
			Click("ClickInviteFriends");
			Assert.Equal("011", open());
			Click("ClaimInviteFriendsReward3");
			Click("ClickOKNotif");
			Assert.Equal("010", open());
			Assert.Equal("10", menu.invitedVal.text);
		}

		[Fact]
		public void TheAdRewardComesOncePerMenuVisit()
		{
			MainMenuView menu = Menu();
			BoxCollider button = menu.adsButton.GetComponent<BoxCollider>();
			// After 300 frames the ad button is enabled.
			Do("frames 300");
			Assert.True(button.enabled);
			Click("OnClickAds");
			Assert.False(button.enabled);
			Click("OnClickAds");
			// A second click and 600 more frames leave the button disabled and the coins at 100,
			// so the reward is paid once per visit.
			Do("frames 600");
			Assert.False(button.enabled);
			Assert.Equal(100, ObscuredPrefs.GetInt("InventoryCoins"));

			menu = Revisit();
			Do("frames 300");
			// After a revisit and 300 frames, the button is enabled again.
			Assert.True(menu.adsButton.GetComponent<BoxCollider>().enabled);
		}
	}
}
