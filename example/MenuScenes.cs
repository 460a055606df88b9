using System.Linq;
using aswangapocalypse;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Scene 0 (the managers kept across scenes, then the splash), scene 1 (the context root and the
	/// objects the code finds by name) and the menu's prefabs: MainMenu with its pages and rows,
	/// Loading and DataPrefs. Pages that start hidden are inactive; fields no job reads stay null.
	/// A button that the code switches off or hides, by itself or with its page, is named after the
	/// method its click calls, under the object of that method's component, so that the host's `call`
	/// finds it.
	/// </summary>
	public static class MenuScenes
	{
		/// <summary>
		/// What the buttons' On Click and the clips' animation events of these scenes and prefabs call: a
		/// component type, then its methods. The host's `call` runs these and nothing else.
		/// </summary>
		public static readonly string[] Clicks = {
			"AnimatorEndLoadLevel LoadNextScene",
			"MainMenuView ClickPlay ClickSettings ClickAchievements ClickInviteFriends ClickBitCoinSetUp ClickLeaderBoard ClickGallery ClickCredits ClickShop ClickClose",
			"MainMenuView ClickUserNameSetup ClickCloseFromBitCoinSetUp ClickOKNotif ActivateGyro ActivateJoystick ToggleControl ClickSFX ClickBGM OnSliderChangeGyro OnSliderChangeJoystick",
			"MainMenuView ShareFBScore LoginWithFB OnClickLogout ShareAchievement ClickPayoutButton ClickOkVersionFail GoToMirovioPage RestartApp BuyCoins OnClickAds",
			"MainMenuView ClickCloseUsernameSetup ClickSaveEntryData InviteFriends ClaimInviteFriendsReward1 ClaimInviteFriendsReward2 ClaimInviteFriendsReward3 ClickNoQuit ClickYesQuit",
			"WardrobeItemUI OnClickButton OnClickTry",
			"AchievementItemUI OnClickButton ShareAchievementToFB",
			"DisableOnFinishAnimation DisableFinishAnimation",
			"LeaderBoardView ClickInfo OnClickPayLance",
			"BitCoinDisplayView SaveBitCoinWallet",
			"MonsterInfoManager ClickM0 ClickM1 ClickM2 ClickM3 ClickM4 ClickM5 ClickM6",
			"AdminToolView ClickSetData ClickSaveData ClickUseGyro ClickUseJoystick ClickHide ClickSpawnEnemy ClickSpawnPowerUp ClickSpawnHpPowerUp ClickSpawnCoin"
		};

		public static void Register()
		{
			Engine.RegisterScene(0, Splash);
			Engine.RegisterScene(1, Menu);
			MainMenu();
			Build.Child<UILabel>(Build.Prefab("Loading"), "LoadingLabel").text = "Loading...";
			DataPrefs();
		}

		/// <summary>
		/// The managers first, so BitCoinManager.Instance is set before the splash starts the entry
		/// load; "Main" starts MainContext; the clip's animation event is
		/// `call AnimatorEndLoadLevel.LoadNextScene`. The splash's loading object is not its child,
		/// since LoadNextScene moves the splash out of view.
		/// </summary>
		static void Splash()
		{
			GameObject managers = new GameObject("Managers");
			managers.AddComponent<BitCoinManager>();
			managers.AddComponent<FBManager>();
			managers.AddComponent<FacebookManager>();
			managers.AddComponent<UnibillManager>();
			new GameObject("Main").AddComponent<MainBootStrap>();
			GameObject splash = new GameObject("Splash");
			splash.AddComponent<Animator>();
			GameObject loading = new GameObject("SplashLoading");
			Build.Child<UILabel>(loading, "SplashLoadingLabel").text = "Loading...";
			loading.SetActive(false);
			splash.AddComponent<AnimatorEndLoadLevel>().loading = loading;
		}

		/// <summary>
		/// The context root scales a UI pixel to 2/720 world units, like NGUI's UIRoot.
		/// </summary>
		static void Menu()
		{
			GameObject root = new GameObject("UIRoot");
			root.transform.localScale = Vector3.one * (2f / 720f);
			root.AddComponent<MainMenuBootStrap>();
			new GameObject("UnityAd").AddComponent<UnityAdsInterface>();
			new GameObject("ChartboostExample").AddComponent<ChartboostExample>();
			new GameObject("PlayerCamera").AddComponent<Camera>();
			new GameObject("MonsterCam").AddComponent<Camera>();
		}

		static void MainMenu()
		{
			GameObject menu = Build.Prefab("MainMenu");
			MainMenuView view = menu.AddComponent<MainMenuView>();
			view.bgmPlayer = menu.AddComponent<AudioSource>();
			view.bgmPlayer.clip = new AudioClip();
			view.bgmPlayer.clip.name = "MenuMusic";
			view.currentCoin = Label(Build.Child(menu, "TopBar"), "CurrentCoin");

			GameObject main = view.main = Build.Child(menu, "Main");
			view.bestScore = Label(main, "BestScore");
			view.versionText = Label(main, "Version");
			view.leaderBoardBtn = Build.Child<UIButton>(main, "ClickLeaderBoard");
			view.leaderBoardLbl = Label(view.leaderBoardBtn.gameObject, "LeaderBoardLabel", "LEADERBOARD");
			view.loading = Build.Child(view.leaderBoardBtn.gameObject, "LeaderBoardSpinner", false);
			view.controlButton = Build.Child<UISprite>(main, "ControlButton");
			view.freeCoins = view.adsButton = Build.Button(main, "OnClickAds");
			view.freeCoinsAnim = view.adsButton.AddComponent<Animator>();
			view.fakeFreeCoins = Build.Child(main, "FakeFreeCoins");

			GameObject settings = view.settings = Page(menu, "Settings");
			view.sensitivityGyro = Build.Child<UISlider>(settings, "SensitivityGyro");
			view.sensitivityJS = Build.Child<UISlider>(settings, "SensitivityJoystick");
			view.checkForGyro = Build.Child(settings, "CheckGyro");
			view.checkForJoystick = Build.Child(settings, "CheckJoystick");
			view.checkForSFX = Build.Child(settings, "CheckSFX");
			view.checkForBGM = Build.Child(settings, "CheckMusic");
			view.settingsLoading = Build.Child(settings, "SettingsSpinner", false);

			GameObject shop = view.shop = Page(menu, "Shop");
			WardrobeView wardrobe = view.wardrobeView = shop.AddComponent<WardrobeView>();
			wardrobe.parentGrid = Grid(shop);
			wardrobe.wardrobeStatus = Label(shop, "WardrobeStatus");
			wardrobe.wardrobeEffect = Label(shop, "WardrobeEffect");
			wardrobe.wardrobeGO = WardrobeItem();
			Character(shop);

			GameObject achievements = view.achievements = Page(menu, "Achievements");
			AchievementView achievementView = view.achievementView = achievements.AddComponent<AchievementView>();
			achievementView.parentGrid = Grid(achievements);
			achievementView.achievementGO = AchievementItem();
			// the chest plays over the menu while the list is hidden, so it is not under the list
			achievementView.treasureChest = Build.Child<Animator>(Page(menu, "ChestOverlay"), "TreasureChest");
			achievementView.treasureChest.gameObject.AddComponent<DisableOnFinishAnimation>();

			GameObject gallery = view.gallery = Page(menu, "Gallery");
			MonsterInfoManager monsters = gallery.AddComponent<MonsterInfoManager>();
			monsters.kills = Label(gallery, "Kills");
			monsters.attackName = Label(gallery, "AttackName");
			monsters.description = Label(gallery, "MonsterDescription");
			monsters.monsterDisplay = new GameObject[6];
			for (int i = 0; i < monsters.monsterDisplay.Length; i++)
				monsters.monsterDisplay[i] = Build.Child(gallery, "Monster" + i, false);

			view.credits = Page(menu, "Credits");
			view.leaderBoard = LeaderBoard(menu);

			GameObject wallet = view.bitcoinSetUp = Page(menu, "BitcoinSetUp");
			BitCoinDisplayView walletView = wallet.AddComponent<BitCoinDisplayView>();
			walletView.myBitCoinWallet = Build.Child<UIInput>(wallet, "WalletInput");
			walletView.pricePool = Label(wallet, "PricePool");
			walletView.currentPrice = Label(wallet, "CurrentPrice");
			walletView.myparent = view;

			GameObject profile = view.usernameSetup = Page(menu, "UsernameSetup");
			view.username = Build.Child<UIInput>(profile, "UsernameInput");
			view.email = Build.Child<UIInput>(profile, "EmailInput");
			view.bitcoinWallet = Build.Child<UIInput>(profile, "WalletInput");
			view.faceBookLogBtn = Label(Build.Child(profile, "FacebookButton"), "FacebookButtonLabel");
			Build.Button(profile, "ClickSaveEntryData");
			Build.Button(profile, "ClickCloseUsernameSetup");

			GameObject invite = view.inviteFriends = Page(menu, "InviteFriends");
			view.inviteRewardBtn1 = Build.Button(invite, "ClaimInviteFriendsReward1");
			view.inviteRewardBtn2 = Build.Button(invite, "ClaimInviteFriendsReward2");
			view.inviteRewardBtn3 = Build.Button(invite, "ClaimInviteFriendsReward3");
			view.invitedVal = Label(invite, "InvitedCount");
			view.invitedValDs = Label(invite, "InvitedCountDS");

			GameObject notice = view.videoWatchNotification = Page(menu, "Notice");
			view.headerTitle = Label(notice, "Header");
			view.headerTitleDS = Label(notice, "HeaderDS");
			view.videoWatchMessage = Label(notice, "Message");
			view.notifOKButton = Build.Child(notice, "OKButton");
			view.notifOKButtonWithHyperlink = Build.Button(notice, "ClickOkVersionFail", false);
			view.shareAchievementButton = Build.Child(notice, "ShareAchievementButton", false);
			view.goToMirovioPageButton = Build.Child(notice, "MirovioButton", false);
			view.goToMirovioPageButton2 = Build.Child(notice, "MirovioButton2", false);
			view.payoutButton = Build.Child(notice, "PayoutButton", false);
			view.payoutButton2 = Build.Child(notice, "PayoutButton2", false);
			view.maintenanceButton = Build.Child(notice, "MaintenanceButton", false);

			view.backButtonPage = Page(menu, "QuitDialog");
			Label(view.backButtonPage, "QuitMessage", "Are you sure you want to quit?");
			Build.Button(view.backButtonPage, "ClickYesQuit");
			Build.Button(view.backButtonPage, "ClickNoQuit");
			view.bannedPlayer = Page(menu, "BannedPlayer");
			Label(view.bannedPlayer, "BannedMessage", "This player is banned.");
		}

		/// <summary>
		/// A direct child of the menu: ClickInfo finds MainMenuView on its parent.
		/// </summary>
		static GameObject LeaderBoard(GameObject menu)
		{
			GameObject page = Page(menu, "LeaderBoard");
			LeaderBoardView board = page.AddComponent<LeaderBoardView>();
			board.parentGrid = Grid(page);
			board.potMoney = Label(page, "PotMoney");
			board.yourProfile = Build.Child<UITexture>(page, "YourProfile");
			board.YourName = Label(page, "YourName");
			board.playerScore = Label(page, "YourScore");
			board.playerRank = Label(page, "YourRank");
			board.playerReward = Label(page, "YourReward");
			board.timeRemaining = Label(page, "TimeRemaining");
			board.leaderBoardTitle = Label(page, "Title");
			board.leaderBoardTitle2 = Label(page, "TitleDS");
			board.loading = Build.Child(page, "LeaderBoardLoading", false);

			GameObject row = Engine.NewPrefab("LeaderBoardItem");
			LeaderBoardItem item = row.AddComponent<LeaderBoardItem>();
			item.name = Label(row, "Name");
			item.nameDS = Label(row, "NameDS");
			item.score = Label(row, "Score");
			item.scoreDS = Label(row, "ScoreDS");
			item.currentPot = Label(row, "Reward");
			item.rank = Label(row, "Rank");
			item.rankDS = Label(row, "RankDS");
			item.profilePic = Build.Child<UITexture>(row, "Picture");
			board.leaderBoardGO = row;
			return page;
		}

		static GameObject WardrobeItem()
		{
			GameObject row = Engine.NewPrefab("WardrobeItem");
			WardrobeItemUI item = row.AddComponent<WardrobeItemUI>();
			item.wardrobeName = Label(row, "Name");
			item.description = Label(row, "Description");
			item.priceLabel = Label(row, "Price");
			item.typeLabel = Label(row, "Type");
			item.buttonLabel = Label(row, "ButtonLabel");
			item.buttonLabelds = Label(row, "ButtonLabelDS");
			item.btnBuy = Build.Child(row, "BuyButton");
			item.btnEquip = Build.Child(row, "EquipButton");
			return row;
		}

		/// <summary>
		/// The shadow counts are children of the counts, so a done row hides both.
		/// </summary>
		static GameObject AchievementItem()
		{
			GameObject row = Engine.NewPrefab("AchievementItem");
			AchievementItemUI item = row.AddComponent<AchievementItemUI>();
			item.achievementName = Label(row, "Name");
			item.description = Label(row, "Description");
			item.descriptionds = Label(row, "DescriptionDS");
			item.priceLabel = Label(row, "Price");
			item.priceLabelds = Label(row, "PriceDS");
			item.current = Label(row, "Current");
			item.currentds = Label(item.current.gameObject, "CurrentDS");
			item.max = Label(row, "Max");
			item.maxds = Label(item.max.gameObject, "MaxDS");
			item.achievementIcon = Build.Child<UISprite>(row, "Icon");
			item.claimButton = Build.Child(row, "OnClickButton");
			return row;
		}

		/// <summary>
		/// The menu's character beside the wardrobe: a texture per suit slot plus the default (0).
		/// </summary>
		static void Character(GameObject shop)
		{
			GameObject character = Build.Child(shop, "Character");
			PlayerAnimatorView preview = character.AddComponent<PlayerAnimatorView>();
			preview.tex = new Texture2D[25];
			for (int i = 0; i < preview.tex.Length; i++)
			{
				preview.tex[i] = new Texture2D(1, 1);
				preview.tex[i].name = "Suit" + i;
			}
			Build.Child<SpriteRenderer>(character, "Body");
		}

		/// <summary>
		/// The admin tool's root stays active (the menu finds "DataPrefs(Clone)"); its panel of one
		/// field per tuning slot and its buttons is hidden until the view shows it.
		/// </summary>
		static void DataPrefs()
		{
			GameObject prefab = Build.Prefab("DataPrefs");
			AdminToolView admin = prefab.AddComponent<AdminToolView>();
			GameObject panel = admin.panel = Build.Child(prefab, "Panel", false);
			admin.inputs = new UIInput[AdminToolView.data.Length];
			for (int i = 0; i < admin.inputs.Length; i++)
				admin.inputs[i] = Build.Child<UIInput>(panel, AdminToolView.data[i]);
			// a button for each of the admin tool's clicks
			foreach (string click in Clicks.First(line => line.StartsWith("AdminToolView ")).Split(' ').Skip(1))
				Build.Button(panel, click);
		}

		static GameObject Page(GameObject parent, string name)
		{
			return Build.Child(parent, name, false);
		}

		static UILabel Label(GameObject parent, string name, string text = "")
		{
			UILabel label = Build.Child<UILabel>(parent, name);
			label.text = text;
			return label;
		}

		/// <summary>
		/// A UIGrid whose parent holds the UIScrollView, as the lists expect.
		/// </summary>
		static UIGrid Grid(GameObject page)
		{
			return Build.Child<UIGrid>(Build.Child<UIScrollView>(page, "ScrollView").gameObject, "Grid");
		}
	}
}
