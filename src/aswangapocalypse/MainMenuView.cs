/*
 * Drives the main menu screen. It switches between the menu panels by turning their GameObjects on
 * and off, shows one shared message box, and animates the coin counter. Init must run first: it
 * sets the player and game settings that the coin and settings handlers rely on. It then loads the
 * saved preferences, grants any pending rewards and decides between maintenance and normal
 * start-up before starting the leaderboard, ad and ban polling coroutines. Server, Facebook,
 * purchase and panel events arrive through static and view events that are joined in OnEnable and
 * left in OnDisable. Every coin change goes through AddCoinWithAnimate, and settings are stored
 * under ObscuredPrefs keys.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using strange.extensions.injector.api;
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Text;using UnityEngine.Advertisements;


using socialLib;

namespace aswangapocalypse {
/// <summary>
/// A Strange IoC View, so the injected metrics manager is available once the base class has run its
/// injection.
/// </summary>
public class MainMenuView : View {
	

	/// <summary>
	/// Dispatched by ClickPlay just before this menu object is destroyed.
	/// </summary>
	public Signal loadGameSignal = new Signal();
	/// <summary>
	/// Dispatched after in-app coins have been credited and the thank-you box is shown.
	/// </summary>
	public Signal onSuccessPurchaseCoin = new Signal();


	/// <summary>
	/// Assigned only in Init; handlers that add coins need Init to have run first.
	/// </summary>
	private IPlayer player;
	private IGameSettings gameSettings;

	/// <summary>
	/// Filled in by the Strange injector through this property, not in Init.
	/// </summary>
	[Inject]
	public IGameEventMetricsManager metricsManager { get; set; }
	public UILabel bestScore;
	public UILabel currentCoin;
	public UISlider sensitivityGyro;
	public UISlider sensitivityJS;
	public UISlider SFX;
	public UISlider BGM;
	public UIButton leaderBoardBtn;
	public UILabel leaderBoardLbl;

	public GameObject main;
	public GameObject settings;
	public GameObject shop;
	public GameObject achievements;
	public GameObject gallery;
	public GameObject credits;
	public GameObject leaderBoard;
	public GameObject leaderBoardBG;

	public GameObject bitcoinSetUp;
	public GameObject usernameSetup;
	public GameObject inviteFriends;
	public GameObject inviteRewardBtn1;
	public GameObject inviteRewardBtn2;
	public GameObject inviteRewardBtn3;
	public UILabel invitedVal;
	public UILabel invitedValDs;
	
	public GameObject notifOKButton;
	public GameObject notifOKButtonWithHyperlink;

	public UILabel headerTitle;
	public UILabel headerTitleDS;
	
	public GameObject checkForGyro;
	public GameObject checkForJoystick;
	
	public GameObject checkForSFX;
	public GameObject checkForBGM;
	public GameObject backButtonPage;
	

	public GameObject adsButton;
	public GameObject loading;
	public UISprite controlButton;
	public GameObject videoWatchNotification;
	public UILabel videoWatchMessage;
	public GameObject settingsLoading;
	public WardrobeView wardrobeView;
	public AchievementView achievementView;

	/// <summary>
	/// Carries true to show the full-screen loading overlay and false to hide it. StartWithLoading,
	/// the maintenance handlers and the Facebook callbacks all send false, so any of them can end
	/// the overlay early.
	/// </summary>
	internal Signal<bool> loadLoadingScreen = new Signal<bool>();

	/// <summary>
	/// Gyro sensitivity is stored as slider fraction times this maximum, so the default 30 puts the
	/// slider at 30 / 60 = 0.5.
	/// </summary>
	private float maxSensitivityForGyro = 60;
	private float currentSensForGyro = 30;
	
	/// <summary>
	/// Same scheme for the joystick: the default 20 of 40 also gives a slider value of 0.5.
	/// </summary>
	private float maxSensitivityForJoystick = 40;
	private float currentSensForJoystick = 20;

	public UnityAdsInterface adInterface;
	public AudioSource bgmPlayer;
	public Animator freeCoinsAnim;
	public GameObject freeCoins;
	public GameObject fakeFreeCoins;

	public GameObject shareAchievementButton;
	public GameObject goToMirovioPageButton;
	public GameObject goToMirovioPageButton2;
	public GameObject payoutButton;
	public GameObject payoutButton2;

	public GameObject maintenanceButton;

	public UIInput username;
	public UIInput email;
	public UIInput bitcoinWallet;
	public UILabel faceBookLogBtn;
	public UILabel versionText;


	private int goldPurchase = 750;
	/// <summary>
	/// Keeps the daily-login metric to one registration per view instance, even if Init runs again.
	/// </summary>
	private bool loggedIn = false;
	/// <summary>
	/// While true, opening Settings shows the settingsLoading overlay, and ClickUserNameSetup
	/// refuses to open. It is cleared when the leaderboard load succeeds or fails, when Facebook
	/// player data arrives, or when a player update succeeds.
	/// </summary>
	private bool showLoadingSettings = true;
	public GameObject bannedPlayer;


	/// <summary>
	/// Eases the label from its displayed number to the player's coin total. timeParam grows by
	/// deltaTime each frame, and Lerp clamps it at 1, so the value reaches the target exactly after
	/// about one second and the loop ends. With setDirect there is no yield, so the coroutine
	/// finishes inside StartCoroutine.
	/// </summary>
	private System.Collections.IEnumerator AnimateCoinChange(bool setDirect = false) {


		// The label must hold a parseable number; Init sets it to "0" before the first call for
		// this reason.
		float currentCoins = float.Parse(currentCoin.text);
		float target = float.Parse(player.GetCoins().ToString());

		float timeParam = 0;
		float speed = 1.0f;
		if (!setDirect) {
			while (currentCoins != target) {
				currentCoin.text = currentCoins.ToString("n0");
				currentCoins = Mathf.Lerp (currentCoins, target, timeParam);
				timeParam += Time.deltaTime * speed;

				yield return null;
			}
		} else {
			target = currentCoins;
			currentCoin.text = currentCoins.ToString("n0");
		}
		FormatCurrentCoinDisplay ();
		// The last write wins: the label ends as the player's coins with group separators.
		currentCoin.text = player.GetCoins().ToString("n0");
	}



	/// <summary>
	/// Order matters here. The loading overlay and coin display are set up first, and the player
	/// and settings are assigned before anything reads them. Pending rewards and notices are shown
	/// next. The maintenance and offline checks decide whether the backend and leaderboard polling
	/// start at all.
	/// </summary>
	public void Init(IGameSettings newGameSettings, IPlayer newPlayer) {

		StartCoroutine ("StartWithLoading");
		ShowFreeCoins ();

		if (!loggedIn) {
			metricsManager.RegisterActionByUser(GAME_EVENTS.DAILY_LOGIN, "DAILY_LOGIN", 0, string.Empty);
			loggedIn = true;
		}
		
		bestScore.text = "0";
		currentCoin.text = "0";
		versionText.text = "V" + BitCoinManager.Instance.versionBuild;
		
		showLoadingSettings = true;
		player 		= newPlayer;
		gameSettings 	= newGameSettings;

		// Copies the saved inventory into the player before the direct (non-animated) coin
		// display.
		player.coins 	= (ObscuredInt)gameSettings.GetInventoryCoins();
		
		StartCoroutine(AnimateCoinChange(true));

		// A Facebook in-game registration takes priority, so a player gets either the 200-coin or
		// the 100-coin creation reward, never both from here.
		if(BitCoinManager.Instance.isIngameRegisterFB){
			OnCreateAccountAndLinkFBIngame();
		}
		else if (BitCoinManager.Instance.isCreatedPlayer) {
			OnCreateAccount();
		}

		// These flags carry rewards and notices raised before this view existed; the handlers
		// clear them so a later Init does not repeat them.
		if(BitCoinManager.Instance.hasPendingDailyLogin) {
			OnGiveDailyLoginReward();
		}

		if(BitCoinManager.Instance.hasPendingTopTenNotice) {
			OnNotifyUserTopten();
		}


		// Once a best score has been saved, the label shows the raw inventory count, and
		// FormatCurrentCoinDisplay then groups it, for example 12500 becomes 12,500.
		if(ObscuredPrefs.HasKey("bestScore")) {
			bestScore.text = ObscuredPrefs.GetFloat("bestScore").ToString();
			currentCoin.text = gameSettings.inventoryCoins.ToString();
			player.coins = (ObscuredInt)gameSettings.inventoryCoins;
			FormatCurrentCoinDisplay ();
		}

		// Without a saved music preference the music simply starts. With one, ProcessBGM plays or
		// stops it from gameSettings.isBGMOn as it stands before SetPrefs runs below.
		if (ObscuredPrefs.HasKey ("isMusicOn")) {
			ProcessBGM();
		} else {
			bgmPlayer.Play();
		}


		StartCoroutine (CheckVideoAvail());
		SetPrefs ();

		// Without a cycle time the leaderboard button stays disabled with a spinner; Update turns
		// it on once data is ready.
		if (string.IsNullOrEmpty (BitCoinManager.Instance.nextTwoDaysTime)) {
			leaderBoardBtn.isEnabled = false;
			leaderBoardLbl.color = Color.gray;
			loading.SetActive(true);
		}
		else{
			leaderBoardBtn.isEnabled = true;
			leaderBoardLbl.color = Color.white;
			loading.SetActive(false);
		}

		// Resets the shared leaderboard flags so the button and ClickLeaderBoard wait for a fresh
		// fetch.
		BitCoinManager.isEmptyLeaderboards = false;
		BitCoinManager.isLeaderBoardLoaded = false;
		// When offline with the stored maintenance flag set, the maintenance box is shown and Init
		// returns before ban polling starts. When offline without it, only the overlay is hidden
		// and start-up continues.
		if (BitCoinManager.isOffline) {
			if(ObscuredPrefs.GetBool("maintenance")){
				MaintenanceTrue();
				loadLoadingScreen.Dispatch(false);
				return;
			}
			loadLoadingScreen.Dispatch(false);
		}
		else if(ObscuredPrefs.GetBool("maintenance")){
			MaintenanceTrue();
			loadLoadingScreen.Dispatch(false);
			return;
		}

		// The backend is set up and the leaderboard wait starts only when online and not under
		// maintenance.
		if( !BitCoinManager.isOffline && !ObscuredPrefs.GetBool("maintenance")){
			BitCoinManager.Instance.InitializeApp42(true);
			StartCoroutine("CheckLeaderboard");
		}

		StartCoroutine ("CheckIfBannedPlayer");
	}

	/// <summary>
	/// Hides the loading overlay. If the stored maintenance flag is still set, it shows the
	/// maintenance box anyway. Data-entry fetch failures are routed here too.
	/// </summary>
	private void MaintenanceFalse(){
		loadLoadingScreen.Dispatch(false);
		if(ObscuredPrefs.GetBool("maintenance")){
			MaintenanceTrue();
			return;
		}
	}

	/// <summary>
	/// The maintenance button is turned on after ShowMessageBox, because ShowMessageBox hides it
	/// through HideMessageBox.
	/// </summary>
	private void MaintenanceTrue(){
		ClickClose ();
		loadLoadingScreen.Dispatch(false);
		ShowMessageBox (ObscuredPrefs.GetString("maintenanceMessage"), "Message", null);
		maintenanceButton.SetActive(true);
	}
	/// <summary>
	/// The static events keep a reference to this view, so every subscription here has a matching
	/// removal in OnDisable; add and remove them in pairs.
	/// </summary>
	private void OnEnable(){
		wardrobeView.onSuccessBuy += OnSuccessWardrobeBuy;
		wardrobeView.onFailedBuy += OnFailedBuy;
		achievementView.onSuccessClaim += OnSuccessAchievementClaim;
		BitCoinManager.OnSuccessLeaderBoardFetch += OnSuccessLeaderBoardLoad;
		BitCoinManager.OnFinishGettingTopTen += OnSuccessLeaderBoardLoad;
		BitCoinManager.OnFailLeaderBoardFetch += OnFailLeaderBoard;
		UnibillManager.Instance.onSuccessPurchase += OnSuccessBuying;
		BitCoinManager.OnSuccessGettingPlayerData += OnLoadFBNewAccount;
		BitCoinManager.OnFinishUpdatingPlayerInfo += OnSuccessUpdatePlayer;
		BitCoinManager.OnFailUpdatingPlayerInfo += OnFailUpdatePlayer;
		FBManager.OnCancelFBLogin += OnCancelFBLogin;
		BitCoinManager.OnVersionCheckFail += OnVersionFail;
		BitCoinManager.OnServerMessageAvailable += OnServerMessageAvailable;
		BitCoinManager.OnNotifyUserHisPartOfTopTen += OnNotifyUserTopten;
		BitCoinManager.OnGiveDailyLogin += OnGiveDailyLoginReward;
		BitCoinManager.OnSuccessGettingNewPlayerFromFB += OnCreateAccountAndLinkFBIngame;
		FacebookManager.OnSuccessAchievementPost += OnSuccessAchievementPost;
		BitCoinManager.OnLinkAccountLast += OnLinkFacebookAccount;
		FBManager.OnMaintenanceFalse += MaintenanceFalse;
		BitCoinManager.OnMaintenanceFalse += MaintenanceFalse;
		BitCoinManager.OnMaintenanceTrue += MaintenanceTrue;
		BitCoinManager.OnFailGettingDataFromEntry += MaintenanceFalse;
		FBManager.OnInviteFriendsSuccess += OnSuccessInviteFriends;
		FBManager.OnInviteFriendsFailed += OnFailedInviteFriends;
	}

	/// <summary>
	/// Each reward handler returns to the main panel, credits the coins through AddCoinWithAnimate
	/// and then shows the message.
	/// </summary>
	private void OnSuccessAchievementPost(){
		ClickClose ();
		AddCoinWithAnimate (20);
		ShowMessageBox ("Thanks for sharing! You've been awarded 20 bonus coins!", "Message", null);
	}

	private void OnGiveDailyLoginReward(){
		ClickClose ();
		AddCoinWithAnimate (100);
		ShowMessageBox ("Welcome back! Here's 100 coins on the house!", "Message", null);
		// Clears the pending flag before telling the backend, so Init will not grant the reward a
		// second time.
		BitCoinManager.Instance.hasPendingDailyLogin = false;
		BitCoinManager.Instance.UpdatePlayerAfterGettingDailyLogin ();
	}

	private void OnCreateAccount(){
		ClickClose ();
		AddCoinWithAnimate (100);
		ShowMessageBox ("Account Created! You've been awarded 100 bonus coins!", "Message", null);
		BitCoinManager.Instance.isCreatedPlayer = false;
	}

	/// <summary>
	/// Also clears the Facebook manager's in-game info flag, so this reward is tied to one
	/// registration.
	/// </summary>
	private void OnCreateAccountAndLinkFBIngame(){
		ClickClose ();
		AddCoinWithAnimate (200);
		ShowMessageBox ("Account created via Facebook. You have been rewarded 200 bonus coins!", "Message", null);
		BitCoinManager.Instance.isIngameRegisterFB = false;
		FBManager.Instance.isGetInfoFromIngame = false;
	}

	private void OnLinkFacebookAccount(){
		ClickClose ();
		AddCoinWithAnimate (100);
		metricsManager.RegisterActionByUser(GAME_EVENTS.CONNECTED_FB, "CONNECTED_FB", 0, string.Empty);
		ShowMessageBox ("Linked to Facebook! You've been awarded 100c!", "Message", null);
	}


	/// <summary>
	/// Shows the loading screen for up to 60 seconds. It hides the screen when the game goes offline
	/// or the time is up; online, other handlers such as OnLoadFBNewAccount or OnCancelFBLogin
	/// dispatch false sooner.
	/// </summary>
	private IEnumerator StartWithLoading(){
		// The overlay goes up at once; the loop below only decides when it comes down.
		loadLoadingScreen.Dispatch(true);
		float timer = 0;

		while(timer < 60){
			if(BitCoinManager.isOffline){
				loadLoadingScreen.Dispatch(false);
				yield break;	
			}

			timer += Time.deltaTime;
			// Yields a single frame, so the offline check runs every frame for up to 60 seconds of
			// accumulated time.
			yield return 0;
		}
		loadLoadingScreen.Dispatch(false);
	}

	private void OnDisable(){
		wardrobeView.onSuccessBuy -= OnSuccessWardrobeBuy;
		wardrobeView.onFailedBuy -= OnFailedBuy;
		achievementView.onSuccessClaim -= OnSuccessAchievementClaim;
		BitCoinManager.OnFinishGettingTopTen -= OnSuccessLeaderBoardLoad;
		BitCoinManager.OnSuccessLeaderBoardFetch -= OnSuccessLeaderBoardLoad;
		BitCoinManager.OnFailLeaderBoardFetch -= OnFailLeaderBoard;
		UnibillManager.Instance.onSuccessPurchase -= OnSuccessBuying;
		BitCoinManager.OnSuccessGettingPlayerData -= OnLoadFBNewAccount;
		BitCoinManager.OnFinishUpdatingPlayerInfo -= OnSuccessUpdatePlayer;
		BitCoinManager.OnFailUpdatingPlayerInfo -= OnFailUpdatePlayer;
		FBManager.OnCancelFBLogin -= OnCancelFBLogin;
		BitCoinManager.OnVersionCheckFail -= OnVersionFail;
		BitCoinManager.OnServerMessageAvailable -= OnServerMessageAvailable;
		BitCoinManager.OnNotifyUserHisPartOfTopTen -= OnNotifyUserTopten;
		BitCoinManager.OnGiveDailyLogin -= OnGiveDailyLoginReward;
		FacebookManager.OnSuccessAchievementPost -= OnSuccessAchievementPost;
		BitCoinManager.OnSuccessGettingNewPlayerFromFB -= OnCreateAccountAndLinkFBIngame;
		BitCoinManager.OnLinkAccountLast -= OnLinkFacebookAccount;
		FBManager.OnMaintenanceFalse -= MaintenanceFalse;
		BitCoinManager.OnMaintenanceFalse -= MaintenanceFalse;
		BitCoinManager.OnMaintenanceTrue -= MaintenanceTrue;
		BitCoinManager.OnFailGettingDataFromEntry -= MaintenanceFalse;
		FBManager.OnInviteFriendsSuccess -= OnSuccessInviteFriends;
		FBManager.OnInviteFriendsFailed -= OnFailedInviteFriends;
		// StartWithLoading is started by name, which is why it can be stopped by name here.
		StopCoroutine ("StartWithLoading");
	}

	/// <summary>
	/// The payout button is turned on after the message, because ShowMessageBox would otherwise
	/// hide it.
	/// </summary>
	private void OnNotifyUserTopten(){
		ShowMessageBox ("Congratulations! You were rank "+BitCoinManager.Instance.rank+" on the last Leaderboard cylce! "+BitCoinManager.Instance.price+" bits will be rewarded within 5 working days if you have a valid Bitcoin address."
		                , "Congratulations!",null);
		payoutButton.SetActive (true);
		BitCoinManager.Instance.hasPendingTopTenNotice = false;
	}
	public void RestartApp(){
		// Reloads the first scene in the build list, which restarts the menu from scratch.
		Application.LoadLevel (0);
	}
	/// <summary>
	/// When already logged in, logs out and re-initialises the backend with false. Otherwise it
	/// starts a Facebook login under the loading overlay for up to 60 seconds. In both branches the
	/// button label becomes "Connect".
	/// </summary>
	public void OnClickLogout(){

		if (FBManager.Instance.IsFBLoggedIn ()) {
			ClickClose();
			ShowMessageBox("You have been logged out of Facebook.","Message",null);
			FBManager.Instance.Logout ();

			faceBookLogBtn.text = "Connect";
			BitCoinManager.Instance.InitializeApp42(false);
		}
		else{
			ClickClose ();
			faceBookLogBtn.text = "Connect";
			FBManager.Instance.LogInFB(false);
			metricsManager.RegisterActionByUser(GAME_EVENTS.CREATE_FB_ACCOUNT, "CREATE_FB_ACCOUNT", 0, string.Empty);
			StartCoroutine ("StartWithLoading");
		}
		
	}
	
	
	/// <summary>
	/// Groups digits in threes from the right by working on the reversed string. For "1234567" it
	/// reverses to "7654321", adds commas after indices 2 and 5 to get "765,432,1", and reverses
	/// back to "1,234,567". The check that another character follows prevents a leading comma, so
	/// "123456" gives "123,456". It works on the characters as they are, so it expects an ungrouped
	/// digit string.
	/// </summary>
	private void FormatCurrentCoinDisplay() {
		char[] chars = currentCoin.text.ToCharArray();
		Array.Reverse(chars);
		string reversed = new string(chars);
		string grouped = string.Empty;
		for (int i = 0; i < reversed.Length; i++) {
			grouped += reversed[i].ToString();
			if (i > 1 && (i + 1) % 3 == 0 && i + 1 < reversed.Length) {
				grouped += ",";
			}
		}
		chars = grouped.ToCharArray();
		Array.Reverse(chars);
		currentCoin.text = new string(chars);
	}
	
	#region UNITY CALLBACKS

	private void Start() {


		// Looks the ad component up by object name, so an object named "UnityAd" must exist in the
		// scene when the menu starts.
		adInterface = GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>();
		adInterface.onDoneWatchingVideo += OnDoneWatchingVideo;
		base.Start();
		
	}

	void OnDestroy() {
		// Pairs with the subscription made in Start.
		adInterface.onDoneWatchingVideo -= OnDoneWatchingVideo;
	}
	
	private void Update() {

		// The back key opens the quit confirmation, except under maintenance or when the version
		// is outdated, when it is ignored.
		if (Input.GetKeyDown(KeyCode.Escape))  {	
			if(ObscuredPrefs.GetBool("maintenance")){
				return;
			}
			if(BitCoinManager.isOutDated){
				return;
			}

			ClickClose();
			backButtonPage.SetActive(true);
			HideFreeCoins();
		}

		// Runs every frame and can only enable the button, never disable it. It enables once the
		// one-time check has run and the cached list is non-empty and at least as long as the
		// leaderboard list, or once the leaderboards are known to be empty and a cycle time
		// exists.
		if ((BitCoinManager.checkLeaderBoardOnce && BitCoinManager.Instance.cahcedLeaderboards != null && BitCoinManager.Instance.cahcedLeaderboards.Length >=  BitCoinManager.Instance.leaderboards.Length && BitCoinManager.Instance.cahcedLeaderboards.Length > 0)
		    || (BitCoinManager.isEmptyLeaderboards && !string.IsNullOrEmpty(BitCoinManager.Instance.nextTwoDaysTime)))		{
			leaderBoardBtn.isEnabled = true;
			leaderBoardLbl.color = Color.white;
			loading.SetActive(false);
		}	
	}
	#endregion

	#region PUBLIC FUNCTIONS
	

	/// <summary>
	/// Dismisses the quit confirmation and restores the free-coins button.
	/// </summary>
	public void ClickNoQuit(){
		backButtonPage.SetActive (false);
		ShowFreeCoins ();
	}

	public void ClickYesQuit(){
		Application.Quit ();
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the metric call after it still runs on this
	/// view.
	/// </summary>
	public void ClickPlay() {
		
		loadGameSignal.Dispatch();
		Destroy(this.gameObject);
		metricsManager.RegisterActionByUser(GAME_EVENTS.PLAYED_ONCE, "PLAYED_ONCE", 0, string.Empty);
	}

	/// <summary>
	/// Slider 0–1 times the maximum gives the stored speed; for example 0.25 × 60 = 15 under
	/// "playerSpeed".
	/// </summary>
	public void OnSliderChangeGyro() {
		currentSensForGyro = sensitivityGyro.value * maxSensitivityForGyro;
		ObscuredPrefs.SetFloat("playerSpeed", currentSensForGyro);
		
	}

	/// <summary>
	/// Same for the joystick: 0.5 × 40 = 20 under "playerSpeedJoystick".
	/// </summary>
	public void OnSliderChangeJoystick() {
		currentSensForJoystick = sensitivityJS.value * maxSensitivityForJoystick;
		ObscuredPrefs.SetFloat("playerSpeedJoystick", currentSensForJoystick);

	}

	/// <summary>
	/// Mirrors showLoadingSettings onto the overlay, so later calls reflect a cleared flag.
	/// </summary>
	private void ProcessSettingsLoading(){
		if (showLoadingSettings) {
			settingsLoading.SetActive(true);
		} else {
			settingsLoading.SetActive(false);
		}
	}

	/// <summary>
	/// Swaps the real free-coins button for fakeFreeCoins by scale rather than by deactivating
	/// either object.
	/// </summary>
	private void HideFreeCoins(){
		freeCoins.transform.localScale = Vector3.zero;
		fakeFreeCoins.transform.localScale = Vector3.one;
	}
	private void ShowFreeCoins(){
		freeCoins.transform.localScale = Vector3.one;
		fakeFreeCoins.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Opens Settings. The control mode comes from "isUsingGyro", where a missing key or any value
	/// above 0 selects the gyro. ActivateSFX and ActivateBGM rewrite their prefs with the current
	/// state. The joystick slider is positioned here, and the gyro slider in SetPrefs.
	/// </summary>
	public void ClickSettings(){
		
		HideFreeCoins ();
		ProcessSettingsLoading ();
		main.SetActive(false);
		settings.SetActive (true);
		shop.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (false);
		HideMessageBox ();
		credits.SetActive(false);
		usernameSetup.SetActive(false);
		inviteFriends.SetActive (false);

		if (ObscuredPrefs.HasKey ("isUsingGyro")) {
			if(ObscuredPrefs.GetFloat("isUsingGyro") > 0){
				ActivateGyro();
			}
			else{
				ActivateJoystick();
			}
		} else {
			ActivateGyro();
		}	

		ActivateSFX (gameSettings.isSFXOn);
		ActivateBGM (gameSettings.isBGMOn);
		sensitivityJS.value = currentSensForJoystick / maxSensitivityForJoystick;
	}

	/// <summary>
	/// For each setting it reads the saved value, or saves the default when the key is missing, so
	/// later reads always find a key. The stored SFX int (1 or 0) is also used directly as the NGUI
	/// sound volume.
	/// </summary>
	private void SetPrefs(){
		
		if(ObscuredPrefs.HasKey("playerSpeed")){
			currentSensForGyro = ObscuredPrefs.GetFloat("playerSpeed");

		}else{
			ObscuredPrefs.SetFloat("playerSpeed", currentSensForGyro);
		}
		sensitivityGyro.value = currentSensForGyro / maxSensitivityForGyro; 

		if(ObscuredPrefs.HasKey("playerSpeedJoystick")){
			currentSensForJoystick = ObscuredPrefs.GetFloat("playerSpeedJoystick");

		}else{
			ObscuredPrefs.SetFloat("playerSpeedJoystick", currentSensForJoystick);
		}

		if (ObscuredPrefs.HasKey ("isMusicOn")) {
			gameSettings.isBGMOn = ObscuredPrefs.GetInt ("isMusicOn");
		} else {
			gameSettings.isBGMOn = 1;
		}

		if (ObscuredPrefs.HasKey ("isSFXOn")) {
			gameSettings.isSFXOn = ObscuredPrefs.GetInt ("isSFXOn");
			NGUITools.soundVolume = ObscuredPrefs.GetInt ("isSFXOn");
		} else {
			NGUITools.soundVolume = 1;
			gameSettings.isSFXOn = 1;
		}
	}

	/// <summary>
	/// Each panel method turns its own panel on, turns the other panels off and hides the message
	/// box.
	/// </summary>
	public void ClickAchievements() {
		HideFreeCoins ();
		bitcoinSetUp.SetActive (false);
		main.SetActive(false);
		settings.SetActive (false);
		shop.SetActive (false);
		achievements.SetActive (true);
		gallery.SetActive (false);
		shop.SetActive (false);
		credits.SetActive(false);
		bitcoinSetUp.SetActive(false);
		leaderBoard.SetActive (false);
		HideMessageBox();
		usernameSetup.SetActive (false);
		inviteFriends.SetActive (false);
	}

	public void ClickInviteFriends() {
		HideFreeCoins ();
		bitcoinSetUp.SetActive (false);
		main.SetActive(false);
		settings.SetActive (false);
		shop.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (false);
		credits.SetActive(false);
		bitcoinSetUp.SetActive(false);
		leaderBoard.SetActive (false);
		HideMessageBox();
		usernameSetup.SetActive (false);
		inviteFriends.SetActive (true);
		ProcessInviteFriendsPage ();
	}

	/// <summary>
	/// The panel is switched on, but ShowMessageBox then calls ClickClose, which turns it off
	/// again. Passing bitcoinSetUp as the panel to reactivate brings it back when the player
	/// presses OK.
	/// </summary>
	public void ClickBitCoinSetUp() {
		HideFreeCoins ();
		bitcoinSetUp.SetActive (true);
		main.SetActive(false);
		settings.SetActive (false);
		shop.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (false);
		credits.SetActive(false);
		leaderBoard.SetActive(false);

		usernameSetup.SetActive(false);

		inviteFriends.SetActive (false);

		HideMessageBox();
		ShowMessageBox ("Only players with valid Bitcoin address may redeem bitcoin rewards.", "Message", bitcoinSetUp);
	}

	public void ClickLeaderBoard() {
		// Opens only when cached leaderboards exist or are known to be empty; otherwise the click
		// does nothing.
		if (BitCoinManager.Instance.cahcedLeaderboards != null && BitCoinManager.Instance.cahcedLeaderboards.Length > 0 || BitCoinManager.isEmptyLeaderboards) {
			Debug.Log(ObscuredPrefs.GetString("BitCoinWallet") + " pppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppppp");
			// The "nowallet" value marks a missing wallet. The reminder shows once per view
			// instance (showOnce) and reopens the leaderboard on OK; later clicks go straight in.
			if (ObscuredPrefs.GetString ("BitCoinWallet") == "nowallet" && !showOnce) {
					showOnce = true;
					ShowMessageBox ("Please make sure to complete your Bitcoin setup. Scores will only be valid after you complete the Bitcoin setup.", "Message", leaderBoard);
				} else {
					HideFreeCoins ();
					bitcoinSetUp.SetActive (false);
					main.SetActive (false);
					settings.SetActive (false);
					shop.SetActive (false);
					achievements.SetActive (false);
					gallery.SetActive (false);
					shop.SetActive (false);
					credits.SetActive (false);
					usernameSetup.SetActive (false);
					inviteFriends.SetActive (false);
					leaderBoard.SetActive (true);
					HideMessageBox ();
				}
						
		}
		
	}
	
	/// <summary>
	/// A successful and a failed leaderboard load both end the settings loading overlay.
	/// </summary>
	private void OnSuccessLeaderBoardLoad() {
		showLoadingSettings = false;
		ProcessSettingsLoading ();
	}
	
	private void OnFailLeaderBoard() {
		showLoadingSettings = false;
		ProcessSettingsLoading ();
	}
	
	public void ClickGallery() {
		HideFreeCoins ();
		bitcoinSetUp.SetActive (false);
		main.SetActive(false);
		settings.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (true);
		shop.SetActive (false);
		credits.SetActive(false);
		leaderBoard.SetActive (false);
		usernameSetup.SetActive (false);
		inviteFriends.SetActive (false);
		HideMessageBox();
		
	}
	
	public void ClickCredits() {
		HideFreeCoins ();
		bitcoinSetUp.SetActive (false);
		main.SetActive(false);
		settings.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		credits.SetActive (true);
		shop.SetActive (false);
		leaderBoard.SetActive (false);
		usernameSetup.SetActive (false);
		inviteFriends.SetActive (false);
		HideMessageBox();
	}

	public void ClickShop() {
		HideFreeCoins ();
		bitcoinSetUp.SetActive (false);
		main.SetActive(false);
		settings.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (true);
		leaderBoard.SetActive (false);
		usernameSetup.SetActive (false);
		inviteFriends.SetActive (false);
		HideMessageBox();
	}
	
	/// <summary>
	/// Returns to the main panel with the free-coins button and hides every other panel and the
	/// message box; most other flows start with it.
	/// </summary>
	public void ClickClose() {
		
		ShowFreeCoins ();
		bitcoinSetUp.SetActive (false);
		main.SetActive(true);
		settings.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (false);
		credits.SetActive (false);
		leaderBoard.SetActive (false);
		usernameSetup.SetActive (false);
		inviteFriends.SetActive (false);
		HideMessageBox();
	}

	/// <summary>
	/// Fills the setup fields only when that panel is open, using the first space-separated word of
	/// the stored username, so "a b" becomes "a". It then ends both loading overlays.
	/// </summary>
	private void OnLoadFBNewAccount(){

		if (usernameSetup.activeSelf) {
			username.value = ObscuredPrefs.GetString ("username").Split (' ') [0];
			email.value = ObscuredPrefs.GetString ("email");
			bitcoinWallet.value = ObscuredPrefs.GetString ("BitCoinWallet");
		}
		loadLoadingScreen.Dispatch(false);
		showLoadingSettings = false;
		ProcessSettingsLoading ();
	}
	private void OnCancelFBLogin(){
		loadLoadingScreen.Dispatch(false);
	}
	/// <summary>
	/// Ignored while the settings data is still loading or the player is banned. "nowallet" is
	/// shown as an empty field. The panel is turned off and passed to ShowMessageBox, so it appears
	/// after the player presses OK on the notice.
	/// </summary>
	public void ClickUserNameSetup(){

		if(settingsLoading.activeSelf){
			return;
		}

		if(BitCoinManager.Instance.isBanned){
			return;
		}

		bitcoinSetUp.SetActive (false);
		main.SetActive(false);
		settings.SetActive (false);
		shop.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (false);
		credits.SetActive (false);
		leaderBoard.SetActive (false);
		usernameSetup.SetActive (true);

		HideMessageBox ();

		if (ObscuredPrefs.HasKey ("username")) {
				// Keeps only the first space-separated word of the stored name.
				username.value = ObscuredPrefs.GetString ("username").Split (' ') [0];
		} else {
			username.value = string.Empty;
		}

		if (ObscuredPrefs.HasKey ("email")) {
			email.value = ObscuredPrefs.GetString ("email");
		} else {
			email.value = string.Empty;
		}
		if (ObscuredPrefs.HasKey ("BitCoinWallet") && ObscuredPrefs.GetString ("BitCoinWallet") != "nowallet") {
			bitcoinWallet.value = ObscuredPrefs.GetString ("BitCoinWallet");
		} else {
			bitcoinWallet.value = string.Empty;
		}

		if (FBManager.Instance.IsFBLoggedIn ()) {
			faceBookLogBtn.text = "Logout";
		} else {
			faceBookLogBtn.text = "Connect";
		}

		usernameSetup.SetActive (false);
		ShowMessageBox ("Only players with valid Bitcoin address may redeem bitcoin rewards.", "Message", usernameSetup);
		HideFreeCoins ();
	}
	
	/// <summary>
	/// Returns from the bitcoin setup to the leaderboard rather than to the main menu.
	/// </summary>
	public void ClickCloseFromBitCoinSetUp() {
		bitcoinSetUp.SetActive (false);
		leaderBoard.SetActive (true);
		HideMessageBox();
		ShowFreeCoins ();
	}

	/// <summary>
	/// Under maintenance, OK restarts the app. Otherwise it reopens the panel saved by
	/// ShowMessageBox, or shows the free-coins button when none was given.
	/// </summary>
	public void ClickOKNotif() {
		if (ObscuredPrefs.GetBool("maintenance")) {
			RestartApp();
		}
		else{
			HideMessageBox();
			
			if(reactivateObject != null){
				reactivateObject.SetActive(true);
			}else{
				ShowFreeCoins ();
			}
			
		}
	}

	/// <summary>
	/// The choice is stored as a float, 1 for gyro and 0 for joystick, which ClickSettings reads
	/// back with a "&gt; 0" test.
	/// </summary>
	public void ActivateGyro(){
		checkForGyro.SetActive (true);
		checkForJoystick.SetActive (false);
		gameSettings.isGyroOn = 1;
		gameSettings.isJoystickOn = 0;
		ObscuredPrefs.SetFloat ("isUsingGyro", 1);
		controlButton.spriteName = "mtion-sensor";
	}
	public void ActivateJoystick(){
		checkForGyro.SetActive (false);
		checkForJoystick.SetActive (true);
		gameSettings.isGyroOn = 0;
		gameSettings.isJoystickOn = 1;
		ObscuredPrefs.SetFloat ("isUsingGyro", 0);
		controlButton.spriteName = "joystick";
	}

	/// <summary>
	/// Only an isGyroOn of exactly 0 switches to gyro; any other value switches to joystick.
	/// </summary>
	public void ToggleControl() {
		if (gameSettings.isGyroOn == 0) {
			ActivateGyro();
		}
		else{
			ActivateJoystick();
		}
	}

	/// <summary>
	/// Only a state of 1 counts as on. The pref is written from gameSettings.isSFXOn, not from the
	/// argument, so callers keep the two equal.
	/// </summary>
	private void ActivateSFX(int state) {
		if (state == 1) {
			NGUITools.soundVolume = 1;
			checkForSFX.SetActive (true);
		}else {
			NGUITools.soundVolume = 0;
			checkForSFX.SetActive (false);
		}
		ObscuredPrefs.SetInt ("isSFXOn", gameSettings.isSFXOn);

	}
	/// <summary>
	/// The checkbox follows the argument, while playback and the saved pref follow
	/// gameSettings.isBGMOn.
	/// </summary>
	private void ActivateBGM(int state) {
		if (state == 1) {
			checkForBGM.SetActive (true);
		}else{
			checkForBGM.SetActive (false);
			}
		ProcessBGM ();
		ObscuredPrefs.SetInt ("isMusicOn", gameSettings.isBGMOn);
	}

	/// <summary>
	/// Flips 0 to 1; any other value becomes 0.
	/// </summary>
	public void ClickSFX() {
		if (gameSettings.isSFXOn == 0) {
			gameSettings.isSFXOn = 1;
			NGUITools.soundVolume = 1;
		} else {
			NGUITools.soundVolume = 0;
			gameSettings.isSFXOn = 0; 	
		}
		ActivateSFX (gameSettings.isSFXOn);
		Debug.Log(gameSettings.isSFXOn);
	}

	public void ClickBGM() {
		if (gameSettings.isBGMOn == 0) {
			gameSettings.isBGMOn = 1;
		} else {
			gameSettings.isBGMOn = 0;
		}
		ActivateBGM (gameSettings.isBGMOn);
		Debug.Log(gameSettings.isBGMOn);
	}

	/// <summary>
	/// The reward amount comes from the static Player.rewardValue, cast to int both for the metric
	/// and for the coins credited.
	/// </summary>
	private void OnDoneWatchingVideo(){
		main.SetActive(false);
		settings.SetActive (false);
		shop.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (false);
		ShowMessageBox ("Thanks for watching. You gain "+Player.rewardValue+" coins!", "Message", null);
		metricsManager.RegisterActionByUser(GAME_EVENTS.WATCH_AD_FOR_COINS, "WATCH_AD_FOR_COINS", (int)Player.rewardValue, string.Empty);
		Debug.Log ("Player got " + Player.rewardValue + " gold from video");
		Debug.Log (player.GetCoins ());
		AddCoinWithAnimate ((int)Player.rewardValue);	

	}
	/// <summary>
	/// Credits BitCoinManager's in-app amount; UnibillManager calls this after PurchaseCoin
	/// succeeds.
	/// </summary>
	private void OnSuccessBuying(){
		main.SetActive(false);
		settings.SetActive (false);
		shop.SetActive (false);
		achievements.SetActive (false);
		gallery.SetActive (false);
		shop.SetActive (false);
		ShowMessageBox ("Thank you for purchasing "+BitCoinManager.Instance.inAppAmount.ToString()+" coins!", "Purchase Successful!", null);
		AddCoinWithAnimate (BitCoinManager.Instance.inAppAmount);	
		onSuccessPurchaseCoin.Dispatch ();
	}

	/// <summary>
	/// Dispatched before a Facebook login started from the share or invite buttons.
	/// </summary>
	internal Signal clickFBButton = new Signal();
	/// <summary>
	/// When not logged in, it resets the leaderboard flags so the board is fetched again after the
	/// login. The feed post is not retried automatically after login.
	/// </summary>
	public void ShareFBScore() {

		if (FBManager.Instance.IsFBLoggedIn ()) {
			FacebookManager.Instance.InitializeFBManager();
			FacebookManager.Instance.CallFeed();
		}else if(!FBManager.Instance.IsFBLoggedIn()){
			clickFBButton.Dispatch();
			BitCoinManager.isEmptyLeaderboards = false;
			BitCoinManager.isLeaderBoardLoaded = false;
			FBManager.Instance.LogInFB(false);
		}
	}

	public void LoginWithFB() {
		if (!FBManager.Instance.IsFBLoggedIn ()) {
			ClickClose();
			FBManager.Instance.LogInFB (false);
		}
	}

	/// <summary>
	/// Charges the price by adding a negative amount; a price of 300 adds −300. The shop reopens
	/// after OK, and a Facebook logged-in player also gets a feed post.
	/// </summary>
	private void OnSuccessWardrobeBuy(int price, string name, string url) {
		AddCoinWithAnimate (price * -1);
		shop.SetActive (false);
		ShowMessageBox("You bought "+name+".","Purchase Successful!", shop);
		metricsManager.RegisterActionByUser(GAME_EVENTS.PURCHASE_WARDROBE, "PURCHASE_WARDROBE", price, name);

		if (FBManager.Instance.IsFBLoggedIn ()) {
			FacebookManager.Instance.CallFeedWardrobe(name, url);
		}
	}
	private void OnFailedBuy(int price, string wardrobeName, string url) {
		shop.SetActive (false);
		ShowMessageBox("You don't have enough coins.","Purchase Failed!", shop);
	}

	/// <summary>
	/// The share button is turned on after ShowMessageBox, which would otherwise hide it. The name,
	/// URL and coin amount are kept for ShareAchievement.
	/// </summary>
	private void OnSuccessAchievementClaim(int price, string achievementName, string url, bool isBitCoinAchievement) {
		AddCoinWithAnimate (price);
		achievements.SetActive (false);
		ShowMessageBox ("Congratulations! You earn "+price+" coins.","Mission Complete", achievements);
		shareAchievementButton.SetActive (true);
		urlForAchievementPost = url;
		nameForAchievementPost = achievementName;
		this.coinsEarned = (float)price;
	}

	private string urlForAchievementPost;
	private string nameForAchievementPost;
	private float coinsEarned = 0;

	/// <summary>
	/// Posts the last claimed achievement when logged in; otherwise it only starts a login, and the
	/// player must press share again.
	/// </summary>
	public void ShareAchievement(){
		metricsManager.RegisterActionByUser(GAME_EVENTS.SHARE_ACHIEVEMENT, "SHARE_ACHIEVEMENT", coinsEarned, string.Empty);
		if(FBManager.Instance.IsFBLoggedIn()) {
			FacebookManager.Instance.CallFeedAchievement(nameForAchievementPost, urlForAchievementPost);
		} else {
			FBManager.Instance.LogInFB(false);
		}
	}

	/// <summary>
	/// The panel to show again when OK is pressed; null means return to the main menu.
	/// </summary>
	private GameObject reactivateObject;
	/// <summary>
	/// Because this starts with ClickClose, which calls HideMessageBox, any extra buttons such as
	/// share, payout or maintenance must be turned on by the caller after this returns. When the
	/// invite page is the one to reopen, its reward buttons are refreshed now.
	/// </summary>
	public void ShowMessageBox(string message, string header, GameObject reactivate = null) {
		ClickClose ();
		HideFreeCoins ();
		headerTitle.text = header;
		headerTitleDS.text = header;
		notifOKButtonWithHyperlink.SetActive (false);
		notifOKButton.SetActive (true);
		reactivateObject = reactivate;
		videoWatchNotification.SetActive (true);
		videoWatchMessage.text = message;
				
		if(reactivateObject == inviteFriends){
			ProcessInviteFriendsPage();
		} 

	}


	/// <summary>
	/// Uses the hyperlink OK button instead of the normal one. reactivateObject is left as the
	/// previous box set it.
	/// </summary>
	public void ShowMessageBoxUpdate(string message, string header) {
		ClickClose ();
		HideFreeCoins ();
		headerTitle.text = header;
		headerTitleDS.text = header;
		notifOKButtonWithHyperlink.SetActive (true);
		notifOKButton.SetActive (false);
		videoWatchNotification.SetActive (true);
		videoWatchMessage.text = message;
	
	}

	public void ShowPayoutButton(){
		payoutButton.SetActive (true);
	}

	public void ClickPayoutButton(){
		Application.OpenURL ("https://blockchain.info/address/BITCOIN_ADDRESS_PLACEHOLDER");
	}

	/// <summary>
	/// Opens the fixed update link and then quits.
	/// </summary>
	public void ClickOkVersionFail(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
		Application.Quit ();
	}

	private void OnVersionFail(){
		ShowMessageBoxUpdate ("New version is available. Please download the update.","Update");
	}
	private void OnServerMessageAvailable(){
		ShowMessageBox (BitCoinManager.Instance.customMessage,"Announcement",null);
	}

	/// <summary>
	/// Hides the box and every optional button that can appear in it.
	/// </summary>
	private void HideMessageBox() {
		videoWatchNotification.SetActive (false);
		shareAchievementButton.SetActive (false);
		goToMirovioPageButton.SetActive (false);
		goToMirovioPageButton2.SetActive (false);
		payoutButton2.SetActive (false);
		payoutButton.SetActive (false);
		maintenanceButton.SetActive (false);
	}

	/// <summary>
	/// While in-app purchasing is not ready, a QA build grants 1000 coins directly and other builds
	/// show a notice. When it is ready, non-QA builds start a real purchase, whose result arrives
	/// through OnSuccessBuying.
	/// </summary>
	public void BuyCoins() {		
		if (!BitCoinManager.Instance.inAppLoaded) {
			if(BitCoinManager.Instance.isqabuild){
				AddCoinWithAnimate(1000);
			}
			else{
				ShowMessageBox("In app is being initialized.","Message",null);
			}
			return;
		}
		if (!BitCoinManager.Instance.isqabuild) {
			UnibillManager.Instance.PurchaseCoin();
		} else {
			AddCoinWithAnimate (1000);
		}
		
	}
	
	/// <summary>
	/// Polls every 5 seconds for an ad. It stops for good once an ad is watched (also one watched
	/// during the wait), or when the view goes inactive.
	/// </summary>
	private IEnumerator CheckVideoAvail() {
		while (this.gameObject.activeSelf && !watchOnce) {
			yield return new WaitForSeconds(5.0f);
			// watchOnce is checked again after the wait, so an ad started during the five seconds
			// does not re-enable the button.
			if (adInterface.videoReady && !watchOnce) {
				adsButton.GetComponent<BoxCollider>().enabled = true;
				freeCoinsAnim.SetBool("isReady",true);
			}else {
				DisableAdsButton();
			}
		}
		
	}

	private void DisableAdsButton(){
		adsButton.GetComponent<BoxCollider>().enabled = false;
		freeCoinsAnim.SetBool("isReady",false);
	}
	/// <summary>
	/// Set only by OnClickAds and not cleared in this class, so each view instance offers one ad.
	/// </summary>
	private bool watchOnce = false;
	/// <summary>
	/// The reward is granted later, when the ad interface raises onDoneWatchingVideo.
	/// </summary>
	public void OnClickAds() {
			watchOnce = true;
			adInterface.ShowAdvertisement();
			DisableAdsButton();
	}

	private void ProcessBGM() {
		if (gameSettings.isBGMOn == 1) {
			bgmPlayer.Play();
		} else {
			bgmPlayer.Stop();
		}
	}
	
	public void ClickCloseUsernameSetup(){
		ClickClose ();
	}

	/// <summary>
	/// Maps the digits 1, 0, 3, 5 and 6 to letters and lowercases the result, so "B0NE5" becomes
	/// "bones" before the filter comparison.
	/// </summary>
	private string ReplaceChars(string name){
		name = name.Replace ('1', 'i');
		name = name.Replace ('0', 'o');
		name = name.Replace ('3', 'e');
		name = name.Replace ('5', 's');
		name = name.Replace ('6', 'g');
		name = name.ToLower ();
		return name;
	}
	
	/// <summary>
	/// The name is rejected if its normalised form contains any entry of the filter list, one
	/// entry a line.
	/// </summary>
	public void ClickSaveEntryData() {
		bool containsProfanity = false;
		if (!string.IsNullOrEmpty (username.value)) {
			// The filter file is loaded from Resources on each save.
			TextAsset profanityFilters = Resources.Load("profanity/profanityfilters") as TextAsset;
			string data = profanityFilters.text;
			string chkname = ReplaceChars(username.value);
			chkname = chkname.ToLower();
			
			data = data.ToLower();
			
			// Splits on both CR and LF and drops empty entries, so files with either line ending
			// give clean entries. The match is a case-insensitive substring test, because both
			// sides are lowercased.
			foreach (string entry in data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
				if(chkname.Contains(entry)) {
					containsProfanity = true;
				}
			}
			
			// Saves the three fields. A player with a known uid (not "-1") is updated on the
			// server. Otherwise a zero score is saved and the success message is shown directly.
			if(!containsProfanity) {
				ObscuredPrefs.SetString ("username", username.value);
				ObscuredPrefs.SetString ("email", email.value);
				ObscuredPrefs.SetString ("BitCoinWallet", bitcoinWallet.value);
				ClickClose ();

				if(BitCoinManager.uid != "-1"){
					BitCoinManager.Instance.UpdatePlayer(true);	
				}else{
					BitCoinManager.Instance.SaveScore(0,true);
					OnSuccessUpdatePlayer();
				}
				
				metricsManager.RegisterActionByUser(GAME_EVENTS.CREATE_NON_FB_ACCOUNT, "CREATE_NON_FB_ACCOUNT", 0, string.Empty);			
			} else {
				// A rejected name is cleared and the setup panel reopens after OK.
				ShowMessageBox("Username is not valid", "Message", usernameSetup);
				username.value = string.Empty;
			}
		} else {
			usernameSetup.SetActive (false);
			ShowMessageBox ("Username cannot be empty", "Message", usernameSetup);
		}
	}
	

	private void OnSuccessUpdatePlayer(){
		// When a message box is already up, it returns without replacing it and leaves the
		// settings loading flag unchanged.
		if (videoWatchNotification.activeSelf) {
			return;
		}

		ShowMessageBox ("Player data saved.","Message",null);
		showLoadingSettings = false;
		ProcessSettingsLoading ();
	}
	private void OnFailUpdatePlayer(){
		ShowMessageBox ("Failed to save player data. Please try again later.","Message",null);

	}

	public void GoToMirovioPage(){
		Application.OpenURL ("https://www.facebook.com/media/set/?set=a.000000000000000&type=1");
	}

	/// <summary>
	/// Waits up to 60 seconds of frame time for the leaderboard. On timeout it stops without
	/// loading the plugin; otherwise it calls LoadPlugin.
	/// </summary>
	private IEnumerator CheckLeaderboard(){
		float timer = 0;
		while (!BitCoinManager.isSuccessGettingLeaderboard) {
			timer += Time.deltaTime;
			if(timer >= 60){
				yield break;
			}
			yield return 0;
		}
		LoadPlugin ();
	}

	void LoadPlugin(){
		// Acts only when a non-empty current cycle is stored. It starts Facebook if it is not
		// initialised yet, and otherwise re-initialises the backend with false.
		if(ObscuredPrefs.GetString("currCycle") != string.Empty){			
			if(!FBManager.Instance.IsFBInitialized()){
				FBManager.Instance.StartFB();
			}
			else{
						BitCoinManager.Instance.InitializeApp42(false);
			}
		}
	}

	/// <summary>
	/// Checks every frame while the menu is active; the first time the player is banned it shows
	/// the banned screen and stops.
	/// </summary>
	private IEnumerator CheckIfBannedPlayer(){
		while(this.gameObject.activeSelf){
			if(BitCoinManager.Instance.isBanned){
				bannedPlayer.SetActive(true);
				yield break;
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Limits the missing-wallet reminder in ClickLeaderBoard to one showing per view instance.
	/// </summary>
	private bool showOnce = false;

	/// <summary>
	/// Same login path as ShareFBScore when the player is not logged in.
	/// </summary>
	public void InviteFriends(){
		if (FBManager.Instance.IsFBLoggedIn ()) {
			FBManager.Instance.InviteFriends();
		}else if(!FBManager.Instance.IsFBLoggedIn()){
			clickFBButton.Dispatch();
			BitCoinManager.isEmptyLeaderboards = false;
			BitCoinManager.isLeaderBoardLoaded = false;
			FBManager.Instance.LogInFB(false);
		}
	}

	/// <summary>
	/// The thank-you box appears only once the stored invite count is at least 2. An open invite
	/// page is refreshed in either case.
	/// </summary>
	public void OnSuccessInviteFriends(){
		if(ObscuredPrefs.GetInt("invitefriends") >= 2){
			ShowMessageBox("Thanks for inviting friends. count: "+ObscuredPrefs.GetInt("invitefriends"), "Message",inviteFriends);
		}
		if (inviteFriends.activeSelf) {
			ProcessInviteFriendsPage();
		}
	}
	public void OnFailedInviteFriends(){
		ShowMessageBox("Unable to send invites. pls check your network settings or try again later.", "Message", null);
	}

	/// <summary>
	/// The claimed flag keeps this button grey afterwards. Reopening the invite page through
	/// ShowMessageBox refreshes the buttons straight away.
	/// </summary>
	public void ClaimInviteFriendsReward1() {
		AddCoinWithAnimate (200);
		ObscuredPrefs.SetBool ("reward1", true);
		ShowMessageBox("You Receive 200c for inviting 2 friends on facebook","Message",inviteFriends);
	}

	public void ClaimInviteFriendsReward2() {
		AddCoinWithAnimate (500);
		ObscuredPrefs.SetBool ("reward2", true);
		ShowMessageBox("You Receive 500c for inviting 5 friends on facebook","Message",inviteFriends);
	}

	public void ClaimInviteFriendsReward3() {

		AddCoinWithAnimate (1000);
		ObscuredPrefs.SetBool ("reward3", true);
		ShowMessageBox("You Receive 1000c for inviting 10 friends on facebook","Message",inviteFriends);
	}
	
	
	/// <summary>
	/// Updates the player, stores the new total in the game settings, then animates from whatever
	/// the label shows. Negative amounts subtract.
	/// </summary>
	public void AddCoinWithAnimate(int amount){
		player.AddCoins (amount);
		gameSettings.SetInventoryCoins ((int)player.GetCoins());
		StartCoroutine (AnimateCoinChange ());
	}

	/// <summary>
	/// Greys and disables all three buttons first, then re-enables each one whose threshold (2, 5
	/// or 10 invites) is met and whose reward is unclaimed. With 6 invites and the first reward
	/// already claimed, only the second button is active.
	/// </summary>
	public void ProcessInviteFriendsPage() {

		int progress = ObscuredPrefs.GetInt ("invitefriends");

		inviteRewardBtn1.GetComponent<UISprite> ().color = Color.gray;
		inviteRewardBtn1.GetComponent<BoxCollider> ().enabled = false;

		inviteRewardBtn2.GetComponent<UISprite> ().color = Color.gray;
		inviteRewardBtn2.GetComponent<BoxCollider> ().enabled = false;

		inviteRewardBtn3.GetComponent<UISprite> ().color = Color.gray;
		inviteRewardBtn3.GetComponent<BoxCollider> ().enabled = false;

		if (progress >= 2 && !ObscuredPrefs.GetBool ("reward1")) {
			inviteRewardBtn1.GetComponent<UISprite> ().color = Color.white;
			inviteRewardBtn1.GetComponent<BoxCollider> ().enabled = true;
		}
		if (progress >= 5 && !ObscuredPrefs.GetBool ("reward2")) {
			inviteRewardBtn2.GetComponent<UISprite> ().color = Color.white;
			inviteRewardBtn2.GetComponent<BoxCollider> ().enabled = true;
		}
		if (progress >= 10 && !ObscuredPrefs.GetBool ("reward3")) {
			inviteRewardBtn3.GetComponent<UISprite> ().color = Color.white;
			inviteRewardBtn3.GetComponent<BoxCollider> ().enabled = true;
		}
		string val = progress.ToString ();
		invitedVal.text = val;
		invitedValDs.text = val;
	}
	#endregion
}
}
