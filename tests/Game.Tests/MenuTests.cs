/*
 * Drives the game through Host commands from a fresh start to the main menu, then checks what each
 * menu button leaves in the views and in ObscuredPrefs. Each test goes through Menu: it starts the
 * host with an optional prefs file and WWW folder, lets the seed write prefs or backend records
 * before any frame runs, and fires the splash's animation event by hand to reach scene 1. Buttons
 * are then pressed by name through Click, and frames are stepped so coroutines and backend answers
 * land before the asserts. Most tests end with NoExceptionLogged from ConsoleLog.
 */
using System;
using System.IO;
using aswangapocalypse;
using com.shephertz.app42.paas.sdk.csharp;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The menu jobs as the example reaches them: scene 0, the splash's animation event, scene 1's
	/// menu, then the buttons a player presses.
	/// </summary>
	public class MenuTests : ConsoleLog
	{
		/// <summary>
		/// Starts the game, lets seed set what earlier runs or the server left, and goes on to the menu.
		/// </summary>
		static MainMenuView Menu(Action seed = null, string prefsFile = null, string www = null)
		{
			// The seed runs after Host.Start and before any frame is stepped. A null www falls
			// back to the offline folder, and a null prefsFile is passed on as is.
			Host.Start(Host.GAME, prefsFile, www ?? Host.OfflineFolder);
			if (seed != null)
				seed();
			// Ten frames let scene 0 run its start before the splash's animation event is called
			// by hand on the next line.
			Host.Command("frames 10");
			Host.Command("call AnimatorEndLoadLevel.LoadNextScene");
			// online, the splash waits for the backend's answers, which may come on following frames
			Host.Command("frames 40");
			// The cast throws if the active component is not a MainMenuView, which fails the test
			// at this point.
			return (MainMenuView)Host.Active("MainMenuView");
		}

		static void Click(string method)
		{
			// The host calls the method by name, so the name must match a method on MainMenuView.
			Host.Command("call MainMenuView." + method);
		}

		static T Row<T>(UIGrid grid, int index) where T : Component
		{
			// Rows are read in the grid's sibling order, so index 0 is the first child under the
			// grid.
			return grid.transform.GetChild(index).GetComponent<T>();
		}

		[Fact]
		public void MenuStartShowsTheLabelsPaysPendingRewardsAndLoadsTheAdminData()
		{
			MainMenuView menu = Menu(() => {
				ObscuredPrefs.SetInt("InventoryCoins", 1234);
				ObscuredPrefs.SetFloat("bestScore", 321);
				ObscuredPrefs.SetFloat("playerSpeed", 45);
				// the server's record of this player (its uid kept in the prefs), last seen yesterday: a daily login
				ObscuredPrefs.SetString("uid", "me");
				// The record's lastLogin is 86400 seconds (one day) before now, so this start
				// counts as a daily login. It is written to the same ALIENS database and player
				// collection that OnlineTests reads.
				App42Backend.ForApp(LANRITORApp42PluginConfig.apiKeys[(int)LANRITORApp42PluginConfig.APPS.OH_CROP]).SaveOrUpdateDocumentByKeyValue("ALIENS", LANRITORApp42PluginConfig.LPPlayerCollection,
					"uid", "me", "{\"uid\":\"me\",\"name\":\"Juan\",\"lastLogin\":" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 86400) + "}");
			}, null, Host.OnlineFolder);
			// Extra frames let the backend's answers and the daily reward land after Menu's own
			// frames.
			Host.Command("frames 60");

			// The 1234 seeded coins plus the 100 daily-login coins give 1334, which is shown with
			// a thousands separator.
			Assert.Equal("1,334", menu.currentCoin.text);
			Assert.Equal(1334, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.Equal("321", menu.bestScore.text);
			Assert.Equal("V0.0.1", menu.versionText.text);
			Assert.Equal("Welcome back! Here's 100 coins on the house!", menu.videoWatchMessage.text);
			Assert.False(BitCoinManager.Instance.hasPendingDailyLogin);
			AdminToolView admin = (AdminToolView)Host.Active("AdminToolView");
			// Admin inputs 16 and 21 carry the seeded playerSpeed 45 and bestScore 321, so the
			// admin view read its data from the prefs.
			Assert.Equal("45", admin.inputs[16].value);
			Assert.Equal("321", admin.inputs[21].value);
			NoExceptionLogged();
		}

		[Fact]
		public void SettingsAreSavedAndReadBackOnTheNextStart()
		{
			// A unique temp file keeps this test's prefs apart from other runs. The finally below
			// removes it even when an assert fails.
			string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
			try
			{
				MainMenuView menu = Menu(null, prefs);
				Click("ClickSettings");
				Click("ActivateGyro");
				// Setting the slider value does not store it; the OnSliderChange call that follows
				// does.
				Host.Command("set MainMenuView.sensitivityGyro.value 0.5");
				Click("OnSliderChangeGyro");
				Host.Command("set MainMenuView.sensitivityJS.value 0.25");
				Click("OnSliderChangeJoystick");
				Click("ClickSFX");
				Click("ClickBGM");
				// ClickBGM turns music off here, so the player stops at once, before any restart.
				Assert.False(menu.bgmPlayer.isPlaying);

				// The second Menu call restarts the game with the same prefs file, so everything
				// asserted next was read back from that file.
				menu = Menu(null, prefs);
				Assert.Equal(0.5f, menu.sensitivityGyro.value);
				Assert.False(menu.bgmPlayer.isPlaying);
				// SFX turned off shows up after the restart as an NGUI sound volume of zero.
				Assert.Equal(0f, NGUITools.soundVolume);
				Assert.Equal(1f, AdminToolView.GetData(18));
				Click("ClickSettings");
				// The gyro checkmark and the motion-sensor sprite both follow the saved control
				// choice.
				Assert.True(menu.checkForGyro.activeSelf && !menu.checkForJoystick.activeSelf);
				Assert.Equal("mtion-sensor", menu.controlButton.spriteName);
				Assert.Equal(0.25f, menu.sensitivityJS.value);
				Assert.False(menu.checkForSFX.activeSelf || menu.checkForBGM.activeSelf);
				NoExceptionLogged();
			}
			finally
			{
				File.Delete(prefs);
			}
		}

		[Fact]
		public void OpeningSettingsOnAFreshInstallChoosesTheGyro()
		{
			// There is no seed and no prefs file, so this is a fresh install with no isUsingGyro
			// key.
			MainMenuView menu = Menu();
			Click("ClickSettings");
			Assert.True(menu.checkForGyro.activeSelf && !menu.checkForJoystick.activeSelf);
			// Opening settings on a fresh install stores isUsingGyro as 1; it does not just tick
			// the checkmark.
			Assert.Equal(1f, ObscuredPrefs.GetFloat("isUsingGyro"));
			Assert.Equal("mtion-sensor", menu.controlButton.spriteName);

			// ToggleControl switches to the joystick, which is stored as 0.
			Click("ToggleControl");
			Assert.Equal(0f, ObscuredPrefs.GetFloat("isUsingGyro"));
		}

		[Fact]
		public void WardrobeListsBuysRefusesEquipsTriesAndUnequips()
		{
			MainMenuView menu = Menu(() => ObscuredPrefs.SetInt("InventoryCoins", 1000));
			WardrobeView shop = menu.wardrobeView;
			Click("ClickShop");
			// One frame lets the shop fill its grid, which holds 24 items.
			Host.Command("frames 1");
			Assert.Equal(24, shop.parentGrid.transform.childCount);
			Assert.Equal("750 coins\nBUY", Row<WardrobeItemUI>(shop.parentGrid, 0).buttonLabel.text);

			// A call without an index goes to the first WardrobeItemUI, the 750-coin item in row
			// 0, so 1000 - 750 leaves 250.
			Host.Command("call WardrobeItemUI.OnClickButton");
			Assert.Equal(250, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.Equal("You bought Casual Wear.", menu.videoWatchMessage.text);
			// Closing the notification rebuilds the list. The active count stays at 24, so rows
			// are replaced rather than added.
			Click("ClickOKNotif");
			Host.Command("frames 1");
			Assert.Equal(24, Engine.ActiveComponents(typeof(WardrobeItemUI)).Count);
			Assert.Equal("equip", Row<WardrobeItemUI>(shop.parentGrid, 0).buttonLabel.text);

			// The item reached as WardrobeItemUI#2 costs more than the 250 left, so the coins and
			// SUIT_21aquired stay unchanged and the failure header shows.
			Host.Command("call WardrobeItemUI#2.OnClickButton");
			Assert.Equal("You don't have enough coins.", menu.videoWatchMessage.text);
			Assert.Equal("Purchase Failed!", menu.headerTitle.text);
			Assert.Equal(250, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.Equal(0, ObscuredPrefs.GetInt("SUIT_21aquired"));
			Click("ClickOKNotif");
			Host.Command("frames 1");

			Host.Command("call WardrobeItemUI.OnClickButton");
			Host.Command("frames 1");
			Assert.Equal(0, ObscuredPrefs.GetInt("currentEquipped"));
			Assert.Equal(2, ObscuredPrefs.GetInt("SUIT_10aquired"));
			Assert.Equal("unequip", Row<WardrobeItemUI>(shop.parentGrid, 0).buttonLabel.text);

			// Trying an item shows its fitting status and its effect without buying it.
			Host.Command("call WardrobeItemUI#5.OnClickTry");
			Assert.Equal("fitting", shop.wardrobeStatus.text);
			Assert.Equal("Effect:\n1 [Health] ready for use", shop.wardrobeEffect.text);

			// A third press on row 0 unequips it, putting SUIT_10aquired back to 1 and the label
			// back to equip.
			Host.Command("call WardrobeItemUI.OnClickButton");
			Host.Command("frames 1");
			Assert.Equal(1, ObscuredPrefs.GetInt("SUIT_10aquired"));
			Assert.Equal("equip", Row<WardrobeItemUI>(shop.parentGrid, 0).buttonLabel.text);
			Assert.Equal(24, Engine.ActiveComponents(typeof(WardrobeItemUI)).Count);
			NoExceptionLogged();
		}

		[Fact]
		public void AchievementsListProgressAndAClaimPaysAndRaisesTheLevel()
		{
			MainMenuView menu = Menu(() => {
				// Fred Slayer has 10 kills at level 1 and has reached its goal, so its row can be
				// claimed. Barney Slayer has 4 kills and shows 4 of /10 in row 4.
				ObscuredPrefs.SetInt("Fred Slayer", 10);
				ObscuredPrefs.SetInt("Fred Slayerlevel", 1);
				ObscuredPrefs.SetInt("Barney Slayer", 4);
				ObscuredPrefs.SetInt("Barney Slayerlevel", 1);
			});
			UIGrid list = menu.achievementView.parentGrid;
			Click("ClickAchievements");
			// There are nine achievement rows, with the claimable one in row 0.
			Assert.Equal(9, list.transform.childCount);
			Assert.Equal("Fred Slayer 1", Row<AchievementItemUI>(list, 0).achievementName.text);
			Assert.True(Row<AchievementItemUI>(list, 0).claimButton.activeSelf);
			Assert.Equal("4", Row<AchievementItemUI>(list, 4).current.text);
			Assert.Equal("/10", Row<AchievementItemUI>(list, 4).max.text);

			// A call without an index goes to the first row, the claimable achievement.
			Host.Command("call AchievementItemUI.OnClickButton");
			Assert.Contains("treasurechest", menu.achievementView.treasureChest.Played);
			// The chest animation's end event is called by hand, and the reward lands within the
			// frames after it.
			Host.Command("call DisableOnFinishAnimation.DisableFinishAnimation");
			Host.Command("frames 60");
			// No coins were seeded, so the 20-coin reward is the whole balance. The level rises to
			// 2 and the kill count resets to 0.
			Assert.Equal("20", menu.currentCoin.text);
			Assert.Equal("Congratulations! You earn 20 coins.", menu.videoWatchMessage.text);
			Assert.Equal(2, ObscuredPrefs.GetInt("Fred Slayerlevel"));
			Assert.Equal(0, ObscuredPrefs.GetInt("Fred Slayer"));

			Click("ClickOKNotif");
			Host.Command("frames 1");
			Assert.Equal(9, Engine.ActiveComponents(typeof(AchievementItemUI)).Count);
			// After the rebuild, the claimed achievement (now level 2 with a goal of 20) has moved
			// from row 0 to row 3.
			Assert.Equal("Fred Slayer 2", Row<AchievementItemUI>(list, 3).achievementName.text);
			Assert.Equal("/20", Row<AchievementItemUI>(list, 3).max.text);
			NoExceptionLogged();
		}

		[Fact]
		public void ProfileAndWalletPanelAreSaved()
		{
			// The seeded PricePool is what the wallet panel shows later.
			MainMenuView menu = Menu(() => ObscuredPrefs.SetString("PricePool", "0.0125"));
			Click("ClickUserNameSetup");
			// ClickUserNameSetup first shows a notification, and its OK opens the form.
			Click("ClickOKNotif");
			Host.Command("set MainMenuView.username.value Juan");
			Host.Command("set MainMenuView.email.value juan@example.com");
			Host.Command("set MainMenuView.bitcoinWallet.value 1JuanWallet");
			Click("ClickSaveEntryData");
			Host.Command("frames 5");
			Assert.Equal("Player data saved.", menu.videoWatchMessage.text);
			Assert.Equal("Juan", ObscuredPrefs.GetString("username"));
			Assert.Equal("juan@example.com", ObscuredPrefs.GetString("email"));

			// The wallet typed in the profile form appears in the wallet panel. Saving the panel
			// then stores it under BitCoinWallet.
			Click("ClickBitCoinSetUp");
			Click("ClickOKNotif");
			BitCoinDisplayView wallet = (BitCoinDisplayView)Host.Active("BitCoinDisplayView");
			Assert.Equal("1JuanWallet", wallet.myBitCoinWallet.value);
			Assert.Equal("0.0125", wallet.pricePool.text);
			Host.Command("set BitCoinDisplayView.myBitCoinWallet.value 1NewWallet");
			Host.Command("call BitCoinDisplayView.SaveBitCoinWallet");
			Host.Command("frames 5");
			Assert.Equal("1NewWallet", ObscuredPrefs.GetString("BitCoinWallet"));
			Assert.False(menu.bitcoinSetUp.activeSelf);
			// offline no record was created, so no save result comes (online: OnlineTests)
			Assert.False(menu.videoWatchNotification.activeSelf);
			NoExceptionLogged();
		}

		[Fact]
		public void ProfileRefusesEmptyAndProfaneNamesAndTakesPlainOnes()
		{
			MainMenuView menu = Menu();
			Click("ClickUserNameSetup");
			Click("ClickOKNotif");
			// Saving with an empty name is refused with its own message.
			Click("ClickSaveEntryData");
			Assert.Equal("Username cannot be empty", menu.videoWatchMessage.text);

			Click("ClickOKNotif");
			Host.Command("set MainMenuView.username.value Fuck3r");
			Click("ClickSaveEntryData");
			Assert.Equal("Username is not valid", menu.videoWatchMessage.text);
			// A refused name leaves no username key at all.
			Assert.False(ObscuredPrefs.HasKey("username"));

			// "an" is part of a listed word, but holds none
			Click("ClickOKNotif");
			Host.Command("set MainMenuView.username.value An");
			Click("ClickSaveEntryData");
			Assert.Equal("An", ObscuredPrefs.GetString("username"));
		}

		[Fact]
		public void WalletPanelKeepsAnUntouchedWalletAndShowsNoSentinel()
		{
			// The stored value nowallet is shown as an empty field, not as text.
			Menu(() => ObscuredPrefs.SetString("BitCoinWallet", "nowallet"));
			Click("ClickBitCoinSetUp");
			Click("ClickOKNotif");
			BitCoinDisplayView wallet = (BitCoinDisplayView)Host.Active("BitCoinDisplayView");
			Assert.Equal("", wallet.myBitCoinWallet.value);

			// The pref is changed directly between panel openings. Saving without typing anything
			// keeps the stored wallet.
			ObscuredPrefs.SetString("BitCoinWallet", "1KeptWallet");
			Click("ClickBitCoinSetUp");
			Click("ClickOKNotif");
			Host.Command("call BitCoinDisplayView.SaveBitCoinWallet");
			Assert.Equal("1KeptWallet", ObscuredPrefs.GetString("BitCoinWallet"));
		}

		[Fact]
		public void LoadingOverlayMessageBoxAndBackKey()
		{
			// This test starts with the online folder, so logout goes through the Facebook login
			// path with its overlay.
			MainMenuView menu = Menu(null, null, Host.OnlineFolder);
			// OnClickLogout puts a LoadingScreen under UIRoot, and 3010 frames later it is gone
			// without any other call.
			Click("OnClickLogout");
			GameObject overlay = GameObject.Find("LoadingScreen");
			Assert.Same(GameObject.Find("UIRoot").transform, overlay.transform.parent);
			Host.Command("frames 3010");
			Assert.Null(GameObject.Find("LoadingScreen"));

			// Without a wallet set, the notice shows first and the panel stays closed. OK hides
			// the notice and opens the panel.
			Click("ClickBitCoinSetUp");
			Assert.True(menu.videoWatchNotification.activeSelf && !menu.bitcoinSetUp.activeSelf);
			Assert.Equal("Only players with valid Bitcoin address may redeem bitcoin rewards.", menu.videoWatchMessage.text);
			Click("ClickOKNotif");
			Assert.True(menu.bitcoinSetUp.activeSelf && !menu.videoWatchNotification.activeSelf);

			// Escape opens the quit page over the panel and shrinks freeCoins to zero scale.
			// ClickNoQuit restores both.
			Host.Command("key Escape");
			Host.Command("frames 1");
			Assert.True(menu.backButtonPage.activeSelf && !menu.bitcoinSetUp.activeSelf);
			Assert.Equal(Vector3.zero, menu.freeCoins.transform.localScale);
			Click("ClickNoQuit");
			Assert.False(menu.backButtonPage.activeSelf);
			Assert.Equal(Vector3.one, menu.freeCoins.transform.localScale);
			Host.Command("key Escape");
			Host.Command("frames 1");
			// After the second Escape, the test expects Host.Command to return false when
			// ClickYesQuit is called.
			Assert.False(Host.Command("call MainMenuView.ClickYesQuit"));
			NoExceptionLogged();
		}

		[Fact]
		public void MaintenanceHoldsTheMenuAndItsOkRestarts()
		{
			MainMenuView menu = Menu(() => {
				ObscuredPrefs.SetBool("maintenance", true);
				ObscuredPrefs.SetString("maintenanceMessage", "Back soon.");
			});
			Assert.Equal("Back soon.", menu.videoWatchMessage.text);
			Assert.True(menu.maintenanceButton.activeSelf);
			// During maintenance, Escape opens no back page.
			Host.Command("key Escape");
			Host.Command("frames 1");
			Assert.False(menu.backButtonPage.activeSelf);
			// The OK restarts the app: afterwards one AnimatorEndLoadLevel is active, which means
			// the splash of scene 0 is up again.
			Click("ClickOKNotif");
			Host.Command("frames 1");
			Assert.Single(Engine.ActiveComponents(typeof(AnimatorEndLoadLevel)));
		}

		[Fact]
		public void GalleryShowsEachMonstersKills()
		{
			MainMenuView menu = Menu(() => {
				// Kill counts are stored per monster under m followed by its index, so m3 belongs
				// to the fourth display.
				ObscuredPrefs.SetInt("m0", 5);
				ObscuredPrefs.SetInt("m3", 12);
			});
			MonsterInfoManager gallery = menu.gallery.GetComponent<MonsterInfoManager>();
			// The gallery opens on monster 0 and shows its kills.
			Click("ClickGallery");
			Host.Command("frames 1");
			Assert.Equal("Kills: 5", gallery.kills.text);
			Assert.True(gallery.monsterDisplay[0].activeSelf);

			// ClickM3 switches the display and the kill label to monster 3.
			Host.Command("call MonsterInfoManager.ClickM3");
			Assert.Equal("Kills: 12", gallery.kills.text);
			Assert.True(gallery.monsterDisplay[3].activeSelf && !gallery.monsterDisplay[0].activeSelf);
		}

		[Fact]
		public void PlayLoadsTheGameUnderTheContextViewAndTheMenuGoes()
		{
			Menu();
			// Two frames let the game's views load under UIRoot and the menu object be destroyed.
			Click("ClickPlay");
			Host.Command("frames 2");
			Transform root = GameObject.Find("UIRoot").transform;
			foreach (string name in new[] { "MainGameUI(Clone)", "UIHud(Clone)", "UIIndicators(Clone)" })
				Assert.Same(root, GameObject.Find(name).transform.parent);
			Assert.Null(GameObject.Find("MainMenu(Clone)"));
			Assert.Empty(Engine.ActiveComponents(typeof(MainMenuView)));
			NoExceptionLogged();
		}
	}
}
