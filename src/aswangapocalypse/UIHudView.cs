/*
 * Runs the in-game HUD: score, timers, hearts, coins, the super power-up, pause and back menus,
 * and the game-over and continue flow. Init must run first, because it stores the player, settings
 * and wardrobe manager that later handlers read. OnGameOver then prices the next resurrection from
 * retryCount. It unlocks the continue button and the free ad-continue button, and may start the
 * online score save. That save passes through WaitForLeaderboard and DisplayFormOrSaveScore to
 * BitCoinManager or to the username form. Static events from BitCoinManager and the purchase
 * manager are bound in OnEnable and unbound in OnDisable. Results leave through Strange signals
 * and ObscuredPrefs keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.Advertisements;

namespace aswangapocalypse
{
	public class UIHudView : View
	{
		[Inject]
		public IGameEventMetricsManager metricsManager{ get; set; }

		public Signal 			showAdminTool 			= new Signal();
		public Signal 			endSuper 				= new Signal();
		public Signal 			superInitialCheck 		= new Signal();
		public Signal 			startSuper 				= new Signal();
		public Signal 			endSuperCoolDown 		= new Signal();
		public Signal<bool> 	ressurectOnceSignal 	= new Signal<bool>();
		public Signal 			onShowContinuePage 		= new Signal();
		public Signal 			onFinalGameOver 		= new Signal();
		public Signal 			onRetry 				= new Signal();
		public Signal 			onGoMainMenu 			= new Signal();
		public Signal<int> 		onGainScore 			= new Signal<int>();
		public Signal<string> 	onGetAchievement 		= new Signal<string>();
		public Signal<bool> 	onPauseSignal 			= new Signal<bool>();
		public Signal 			onSuccessPurchaseCoin 	= new Signal();

		public IPlayer 			player;
		IGameSettings 			gameSettings;

		public UIProgressBar 	playerHP;
		public UILabel 			timer;
		public UILabel 			score;
		public UILabel 			coinValue;
		public UILabel 			coolDownTimer;
		public UILabel 			hpValue;
		public UILabel 			powerCost;

		public GameObject 		gameOverPage;

		public Animator 		achievementNotification;
		public Animator 		bitCoinAchievementNotification;
		public UILabel 			achievementMessage;

		public GameObject 		powerUpButton;
		public Animator 		powerUpButtonAnimator;
		public GameObject 		continueButton;
		public UIProgressBar 	superGauge;
		/// <summary>
		/// Read nowhere in this class; the super cooldown here is tracked by isCoolDown instead.
		/// </summary>
		public float 			superCoolDown 			= 0;
		/// <summary>
		/// Length of the super in seconds, shared by every HUD instance because it is static;
		/// StartSuperTimer divides the gauge by it.
		/// </summary>
		public static float 	superTimer  = 5;

		public GameObject[] 	hearts;

		public GameObject 		continuePage;
		public GameObject 		backButtonPage;
		public GameObject 		adsButton;
		public GameObject 		continueAds;

		public GameObject 		usernameSetupPage;
		public GameObject 		playerGO;

		public UILabel 			bitCoinMessage;

		/// <summary>
		/// The last entry is handled apart from the rest: HideHuds and ShowHuds scale it to zero or
		/// one instead of toggling it, so the array must hold at least one object.
		/// </summary>
		public GameObject[] 	hideHud;

		public UISprite 		controlButton;

		/// <summary>
		/// Count of supers bought this run; StartPowerUp increments it and Init resets it to zero.
		/// </summary>
		public static int 		powerUpUse 				= 0;
		ObscuredInt 			scoreval 				= 0;
		ObscuredFloat 			time 					= 0;

		public GameObject 		savingBlock;
		public UIInput 			username;
		public UIInput 			email;
		public UIInput 			bitcoinWallet;
		public GameObject 		requiredFieldMark;
		public GameObject 		fbButton;

		ObscuredBool 			isNoPowerUpUsed 		= false;
		bool 					playerCheck 			= false;
		/// <summary>
		/// Number of continues used since the last retry or menu visit; OnGameOver reads it to set
		/// the resurrection price, and three or more hides the continue page.
		/// </summary>
		public int 				retryCount 				= 0;
		ObscuredInt 			coins 					= 0;

		/// <summary>
		/// Seconds left before another free ad continue is offered; 300 means the countdown is
		/// idle, and OnGameOver only offers the ad button at that value.
		/// </summary>
		public float 			adTimer 				= 300.0f;
		static public string 	adFormat;
		static public bool 		timerActive 			= false;
	    public	UILabel 		yesResurrect;
		public	UILabel 		yesResurrectShadow;
		public	UILabel 		adTimerUI;
		public  UILabel 		gameoverCoins;

		bool 					isPaused 				= false;
	    public	GameObject 		pauseScreen;

		public GameObject 		rewardMessage;
		public GameObject		failSaveWindow;

		public UISprite 		avatar;
		IWardrobeManager 		wardrobeManager;
		public InventoryButton[]inventoryButtons;
		/// <summary>
		/// One entry per inventory button slot: -1 leaves the slot empty, and 0, 1 and 2 select the
		/// sprites in GetSpriteName.
		/// </summary>
		public int[] 			inventoryId 			= new int[] {-1, -1, -1};
		public GameObject[] 	PowerUpSpawn;

		int						goldPurchase 			= 750;
		ObscuredBool 			isAdminToolHidden 		= false;
		bool 					isUsedOnceContinue;

		public GameObject 		continueYesButton;
		public UILabel 			currentCoins;
		/// <summary>
		/// While true, OnSuperAvailable and EnableSuperUpButton leave the power-up button disabled;
		/// Init and StartPowerUp set it, OnFinishSuperCooldown clears it.
		/// </summary>
		bool 					isCoolDown 				= false;

		bool 					isDisplayingBitCoinMessage;

		/// <summary>
		/// Shows the blocking overlay during a save. It restarts the 30 second fail-safe by its
		/// string name, so StopCoroutine can find and cancel the previous run, and repeated saves
		/// never stack timers.
		/// </summary>
		void EnableSavingBlock()
		{
			savingBlock.gameObject.SetActive(true);
			StopCoroutine("FailSafeSave");
			StartCoroutine("FailSafeSave");
		}

		void DisableSavingBlock()
		{
			savingBlock.gameObject.SetActive(false);
		}

		/// <summary>
		/// Hides the overlay once the Facebook data arrives. While the username form is open, it
		/// prefills the form with the first word of the Facebook name, so "Ana Cruz" becomes "Ana",
		/// and then refreshes the login button's state.
		/// </summary>
		void DisableSavingBlockFromFB()
		{
			savingBlock.gameObject.SetActive(false);

			if(usernameSetupPage.activeSelf && FBManager.Instance.IsFBInitialized())
			{
				if(FBManager.Instance.IsFBLoggedIn())
				{
					if(!string.IsNullOrEmpty(FBManager.Instance.fbname))
					{
						username.value = FBManager.Instance.fbname.Split(' ')[0];
					}
				}

				SetFBButton();
			}
		}

		/// <summary>
		/// Hides the overlay after 30 seconds if no finish or fail event has done so first.
		/// </summary>
		IEnumerator FailSafeSave()
		{
			yield return new WaitForSeconds(30);
			DisableSavingBlock();
		}

		void FailSavingScore()
		{
			DisableSavingBlock();
			failSaveWindow.gameObject.SetActive(true);
		}

		/// <summary>
		/// Sends the current score again and puts the overlay back up, which also restarts the
		/// fail-safe timer.
		/// </summary>
		public void RetrySave()
		{
			BitCoinManager.Instance.SaveScore(scoreval, false);
			failSaveWindow.gameObject.SetActive(false);
			EnableSavingBlock();
		}

		public void DontRetrySave()
		{
			DisableSavingBlock();
			failSaveWindow.gameObject.SetActive(false);
		}

		/// <summary>
		/// Keeps the gyro and joystick flags mutually exclusive and stores the choice as 1 in
		/// ObscuredPrefs under "isUsingGyro"; ActivateJoystick mirrors this with 0.
		/// </summary>
		public void ActivateGyro()
		{
			gameSettings.isGyroOn 		= 1;
			gameSettings.isJoystickOn 	= 0;
			ObscuredPrefs.SetFloat("isUsingGyro", 1);
			controlButton.spriteName 	= "mtion-sensor";
		}

		public void ActivateJoystick()
		{
			gameSettings.isGyroOn 		= 0;
			gameSettings.isJoystickOn 	= 1;
			ObscuredPrefs.SetFloat("isUsingGyro", 0);
			controlButton.spriteName 	= "joystick";
		}

		/// <summary>
		/// Spawns the chosen prefab far back on z (-2000), parents it under the scene object named
		/// "Monsters", and adds ForceFollowPlayerForCollision; id indexes PowerUpSpawn directly, so
		/// it must be a valid index.
		/// </summary>
		public void ActivateInventoryPowerUp(int id)
		{
			GameObject upObject 				= (GameObject)Object.Instantiate(PowerUpSpawn[id], new Vector3(0, 0, -2000) , Quaternion.identity);
			upObject.transform.localScale 		= Vector3.one;
			upObject.transform.parent 			= GameObject.Find("Monsters").transform;
			upObject.AddComponent<ForceFollowPlayerForCollision>();
		}

		/// <summary>
		/// Sets the control icon from isGyroOn and logs the control in use; ClickPause calls it
		/// too, so each pause logs the event again.
		/// </summary>
		void InitializeControl()
		{
			if(gameSettings.isGyroOn == 0)
			{
				controlButton.spriteName 	 = "joystick";
				metricsManager.RegisterActionByUser(GAME_EVENTS.INITIAL_CONTROLS, "JOYSTICK", 0, string.Empty);
			}
			else
			{
				controlButton.spriteName 	 = "mtion-sensor";
				metricsManager.RegisterActionByUser(GAME_EVENTS.INITIAL_CONTROLS, "MOTION", 0, string.Empty);
			}
		}

		public void ToggleControl()
		{
			if(gameSettings.isGyroOn == 0)
			{
				ActivateGyro();
				metricsManager.RegisterActionByUser(GAME_EVENTS.CHANGED_CONTROLS, "TO_MOTION", 0, string.Empty);
			}
			else
			{
				ActivateJoystick();
				metricsManager.RegisterActionByUser(GAME_EVENTS.CHANGED_CONTROLS, "TO_JOYSTICK", 0, string.Empty);
			}
		}

		/// <summary>
		/// Runs the round setup in order. It resets the super cost to 0, stores the dependencies,
		/// fills the HP bar, and subscribes to achievements and ad completion. It schedules the
		/// interstitial cache and sets isCoolDown so the super button stays locked until the
		/// cooldown ends. Only then does it apply the wardrobe slots and show the HUD.
		/// </summary>
		internal void Init(IPlayer newPlayer, IGameSettings gameSettings, IWardrobeManager newWardrobeManager)
		{
			Player.superCoinValue 		= 0;
			powerCost.text 				= "COST : " + Player.superCoinValue.ToString();
			this.gameSettings 			= gameSettings;
			player 						= newPlayer;
			wardrobeManager 			= newWardrobeManager;
			playerCheck 				= true;
			playerHP.value 				= 1;
			gameOverPage.SetActive(false);
			ShowAdminTool();
			// Needs the player assigned on the line above, because the coin label is drawn from
			// the player's inventory coins.
			OnUpdateCoins(player.GetInventoryCoinCount());
			AchievementManager.onDoneAchievement += OnAchievementDone;

			hpValue.text 				= "5 max";
			playerGO 					= GameObject.Find("Player(Clone)");

			DisableSuperUpButton();

			InitializeControl();

			powerUpUse 					= 0;

			// Requires a scene object named "UnityAd" that carries UnityAdsInterface;
			// GameObject.Find returns null otherwise, and this line would throw.
			GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().onDoneWatchingVideo 	+= OnShowRewardMessage;

			StartCoroutine(DelayedChartboostCache());

			isCoolDown 					= true;

			ProcessWardrobePowerUps();
			ShowHuds();
		}

		/// <summary>
		/// Fills the inventory slots from the equipped wardrobe item. A stored "currentEquipped" of
		/// 0 means nothing is equipped, so the method exits. Otherwise the item's power-up id picks
		/// up to three slot values. For example, id 16 gives time, time, bomb: slots 0 and 1 get 1
		/// and slot 2 gets 2. Ids outside 7 to 21 change nothing.
		/// </summary>
		void ProcessWardrobePowerUps()
		{
			if(ObscuredPrefs.GetInt("currentEquipped") == 0)
			return;

			int wardrobeId 	= wardrobeManager.GetPowerUpId(ObscuredPrefs.GetInt("currentEquipped"));

			switch(wardrobeId)
			{
				case 7 :
			//EXTRA LIFE			
					inventoryId[0] = 0;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[0].id 										= 0;
					break;

				case 8 :
			//EXTRA TIME			
					inventoryId[0] = 1;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[0].id 										= 1;
					break;
				case 9 :
			//EXTRA BOMB			
					inventoryId[0] = 2;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[0].id 										= 2;
					break;
				case 10 :
					inventoryId[0] = 1;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[0].id 										= 1;
					inventoryId[1] = 0;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[1].id 										= 0;
					break;
				case 11 :
					inventoryId[0] = 2;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[0].id 										= 2;
					inventoryId[1] = 2;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[1].id 										= 2;
					break;
				case 12 :
					inventoryId[0] = 0;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[0].id 										= 0;
					inventoryId[1] = 0;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[1].id 										= 0;
					break;
				case 13 :
					inventoryId[0] = 1;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[0].id 										= 1;
					inventoryId[1] = 1;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[1].id 										= 1;
					break;

				case 14 :
					inventoryId[0] = 2;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[0].id 										= 2;
					inventoryId[1] = 0;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[1].id 										= 0;
					break;
				case 15 :
					inventoryId[0] = 1;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[0].id 										= 1;
					inventoryId[1] = 2;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[1].id 										= 2;
					break;
				case 16 :
					inventoryId[0] = 1;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[0].id 										= 1;
					inventoryId[1] = 1;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[1].id 										= 1;
					inventoryId[2] = 2;
					inventoryButtons[2].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[2].id 										= 2;
					break;
				case 17 :
					inventoryId[0] = 1;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[0].id 										= 1;
					inventoryId[1] = 0;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[1].id 										= 0;
					inventoryId[2] = 0;
					inventoryButtons[2].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[2].id 										= 0;
					break;
				case 18 :
					inventoryId[0] = 2;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[0].id 										= 2;
					inventoryId[1] = 2;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[1].id 										= 2;
					inventoryId[2] = 2;
					inventoryButtons[2].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[2].id 										= 2;
					break;
				case 19 :
					inventoryId[0] = 0;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[0].id 										= 0;
					inventoryId[1] = 0;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[1].id 										= 0;
					inventoryId[2] = 2;
					inventoryButtons[2].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[2].id 										= 2;
					break;
				case 20 :
					inventoryId[0] = 1;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[0].id 										= 1;
					inventoryId[1] = 1;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[1].id 										= 1;
					inventoryId[2] = 1;
					inventoryButtons[2].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[2].id 										= 1;
					break;
				case 21 :
					inventoryId[0] = 2;
					inventoryButtons[0].GetComponent<UISprite>().spriteName 	= GetSpriteName(2);
					inventoryButtons[0].id 										= 2;
					inventoryId[1] = 0;
					inventoryButtons[1].GetComponent<UISprite>().spriteName 	= GetSpriteName(0);
					inventoryButtons[1].id 										= 0;
					inventoryId[2] = 1;
					inventoryButtons[2].GetComponent<UISprite>().spriteName 	= GetSpriteName(1);
					inventoryButtons[2].id 										= 1;
					break;	
			}

			// Only slots that got a value are revealed; the button's parent object is activated,
			// and untouched slots stay at -1 and hidden.
			for(int i = 0; i < inventoryId.Length; i++)
			{
				if(inventoryId[i] != -1)
				inventoryButtons[i].transform.parent.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Maps slot values 0, 1 and 2 to the life, time and bomb sprites; any other value yields
		/// an empty sprite name.
		/// </summary>
		string GetSpriteName(int index)
		{
			switch(index)
			{
				case 0 :
					return "life-icon";
				case 1 :
					return "time-icon";
				case 2 :
					return "bomb";
				default :
					return string.Empty;
			}
		}

		/// <summary>
		/// Waits five seconds and then caches an interstitial through the scene object
		/// "ChartboostExample", so one is loaded before OnClickNo shows it.
		/// </summary>
		IEnumerator DelayedChartboostCache()
		{
			yield return new WaitForSeconds(5);
			GameObject.Find("ChartboostExample").GetComponent<ChartboostExample>().CacheInterstitial();
		}

		/// <summary>
		/// Binds the save-status, Facebook and purchase events each time the HUD is enabled;
		/// OnDisable removes the same handlers, so a re-enabled HUD never handles an event twice.
		/// </summary>
		void OnEnable()
		{
			BitCoinManager.OnStartSaveScore 	+= EnableSavingBlock;
			BitCoinManager.OnFinishSaveScore 	+= DisableSavingBlock;
			BitCoinManager.OnFailSaveScore 		+= FailSavingScore;
			BitCoinManager.OnGetFBIngame 		+= DisableSavingBlockFromFB;
			UnibillManager.Instance.onSuccessPurchase 	+= OnSuccessBuying;
		}

		void OnDisable()
		{
			BitCoinManager.OnStartSaveScore 	-= EnableSavingBlock;
			BitCoinManager.OnFinishSaveScore 	-= DisableSavingBlock;
			BitCoinManager.OnFailSaveScore 		-= FailSavingScore;
			BitCoinManager.OnGetFBIngame 		-= DisableSavingBlockFromFB;
			UnibillManager.Instance.onSuccessPurchase 	-= OnSuccessBuying;
		}

		/// <summary>
		/// Handles the Escape key. It does nothing while the bitcoin message or the pause screen is
		/// up. On the game-over or continue page it goes to the main menu. Otherwise it opens the
		/// back-button page: it first closes an open pause, then hides the HUD, freezes time and
		/// flips isPaused.
		/// </summary>
		void Update()
		{
			if(Input.GetKeyDown(KeyCode.Escape) )
			{
				if(isDisplayingBitCoinMessage)
				return;

				if(pauseScreen.activeSelf)
				return;

				if(gameOverPage.activeSelf || continuePage.activeSelf)
				{	
					OnMainMenu();
				}
				else if(backButtonPage.activeSelf == false)
				{	
					if(isPaused)
					ClickPause();

					HideHuds();
					Time.timeScale 				= 0;
					backButtonPage.SetActive(true);
					isPaused 					= !isPaused;

					onPauseSignal.Dispatch(isPaused);
				}
			}
		}

		/// <summary>
		/// Removes the static and ad handlers, so a destroyed view gets no late callbacks. The ad
		/// object is looked up by name and may already be gone, hence the null check. The best
		/// score is saved before the base cleanup runs.
		/// </summary>
		void OnDestroy()
		{
			AchievementManager.onDoneAchievement -= OnAchievementDone;

			if(GameObject.Find("UnityAd") != null)
			{
				GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().onDoneWatchingVideo 	-= OnShowRewardMessage;
			}

			SaveBestScore();

			base.OnDestroy();
		}

		/// <summary>
		/// barFraction is a share of the full bar, which runs from 0 to 1, so 0.2 takes off a
		/// fifth.
		/// </summary>
		public void HitPlayer(float barFraction)
		{
			playerHP.value -= barFraction;
		}

		/// <summary>
		/// Adds points only while the player lives, then restarts the counting animation by name so
		/// only one runs at a time. The signal carries the new total, not the gain.
		/// </summary>
		public void ViewLerpScore(int points)
		{
			if(player.isDead)return;
			scoreval 	+= points;
			StopCoroutine("LerpScore");
			StartCoroutine("LerpScore");
			onGainScore.Dispatch(scoreval);
		}

		public int GetScore()
		{
			return scoreval;
		}

		/// <summary>
		/// Counts the label up from its shown value toward scoreval. Each frame it lerps by
		/// deltaTime and adds one more, so it always advances at least one point. For example, a
		/// jump from 100 to 200 shows 101, 102 and so on, speeding up as the gap grows. It ends
		/// with the exact total, and assumes the label holds a plain integer.
		/// </summary>
		IEnumerator LerpScore()
		{
			int currentScore = int.Parse(score.text);
			while(currentScore < scoreval)
			{
				currentScore 	= (int)Mathf.Lerp(currentScore, scoreval, 1 * Time.deltaTime);
				currentScore 	++;
				score.text 		= currentScore.ToString();
				yield return 0;
			}
			score.text = scoreval.ToString();
		}

		/// <summary>
		/// Awards score for time survived. Frame times add up until one second has passed; then
		/// (int)time points are given, usually 1, and the counter goes back to zero. The loop stops
		/// once OnGameOver clears playerCheck.
		/// </summary>
		IEnumerator startTimer()
		{
			while(playerCheck)
			{
				time 		+= Time.deltaTime;

				if(time >= 1f)
				{
					ViewLerpScore((int)time);
					time  	= 0;
				}
				yield return 0;
			}
		}

		/// <summary>
		/// Counts down 300 seconds, the wait before another free ad continue. The label is
		/// formatted as minutes:seconds, so 125.4 seconds shows "2:05". At zero it clears the label
		/// and re-enables the ad-continue button only if a video is ready and fewer than two
		/// continues have been used.
		/// </summary>
		public IEnumerator AdTimerValues()
		{
			adTimer 					= 300.0f;
			while (adTimer > 0)
			{
				int adMinute 			= Mathf.FloorToInt(adTimer / 60F);
				int adSecond 			= Mathf.FloorToInt(adTimer % 60F);
				adFormat 				= string.Format("{0:0}:{1:00}", adMinute, adSecond);
				adTimer 				-= Time.deltaTime;
				adTimerUI.text 			= "Time Left: " + adFormat;
				yield return 0;
			}

			adTimerUI.text = string.Empty;
			if(GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().videoReady && retryCount < 2)
			{
				EnableAdsButtonForContinueAds();
			}
			else
			{
				DisableAdsButtonForContinueAds();
			}
		}

		/// <summary>
		/// Builds the game-over state from the coin count.
		/// </summary>
		public void OnGameOver(int coinCount)
		{
			coins 				= coinCount;
			gameoverCoins.text 	= coins.ToString();
			currentCoins.text 	= coins.ToString();

			// The resurrection price comes from retryCount: 0 costs 100, 1 costs 1000, 2 costs
			// 2500, 3 costs 1000, 4 or more costs 2500. The price is stored in the shared
			// Player.ressurectValue.
			if(retryCount == 1)
			{
				Player.ressurectValue 		= 1000;
				yesResurrect.text   		= "YES " + Player.ressurectValue;
				yesResurrectShadow.text     = "YES " + Player.ressurectValue;
			}

			if(retryCount == 2)
			{
				Player.ressurectValue 		= 2500;
				yesResurrect.text   		= "YES " + Player.ressurectValue;
				yesResurrectShadow.text     = "YES " + Player.ressurectValue;
			}

			if(retryCount == 3)
			{
				Player.ressurectValue 		= 1000;
				yesResurrect.text   		= "YES " + Player.ressurectValue;
				yesResurrectShadow.text     = "YES " + Player.ressurectValue;
			}

			if(retryCount >= 4)
			{
				Player.ressurectValue 		= 2500;
				yesResurrect.text   		= "YES " + Player.ressurectValue;
				yesResurrectShadow.text     = "YES " + Player.ressurectValue;
			}

			if(retryCount == 0)
			{
				Player.ressurectValue 		= 100;

				yesResurrect.text   		= "YES " + Player.ressurectValue;
				yesResurrectShadow.text     = "YES " + Player.ressurectValue;
			}

			if(GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().videoReady == false)
			{
				DisableAdsButton();
			}

			gameOverPage.SetActive(true);

			HideHuds();

			// The continue page appears for the first three deaths only, that is while retryCount
			// is 0, 1 or 2.
			if(retryCount < 3)
			continuePage.SetActive(true);

			// Continuing needs both enough coins and fewer than three continues. For example, 500
			// coins on the second death (cost 1000) greys out the button and dispatches the final
			// game-over signal instead.
			if(coins >= Player.ressurectValue && retryCount < 3)
			{
				SaveBestScore();
				continueYesButton.GetComponent<BoxCollider>().enabled 	= true;
				continueYesButton.GetComponent<UISprite>().color 		= Color.white;

				pauseScreen.SetActive(false);
				backButtonPage.SetActive(false);
				isUsedOnceContinue 										= true;

				onShowContinuePage.Dispatch();

				if(!GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().videoReady)
				{
					DisableAdsButtonForContinueAds();
				}
				else if(GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().videoReady && adTimer >= 300.0f && retryCount <= 1)
				{
					EnableAdsButtonForContinueAds();
				}
				else
				{
					DisableAdsButtonForContinueAds();
				}
			}
			else
			{
				continueYesButton.GetComponent<BoxCollider>().enabled 	= false;
				continueYesButton.GetComponent<UISprite>().color 		= Color.gray;

				SaveBestScore();
				onFinalGameOver.Dispatch();
			}
		
			// The online save is attempted only for a score above the player's stored server score
			// and for a player not flagged as banned.
			if( scoreval > BitCoinManager.Instance.playerCurrentScore && !BitCoinManager.Instance.isBanned)
			{
				saveScoreOnline();
			}

			// Clearing this flag ends the startTimer loop, so no more survival points are awarded
			// after death.
			playerCheck 					= false;
			
			HideHuds();
		}

		/// <summary>
		/// Needs a positive score, a closed continue page, both server time strings present and a
		/// current build. If the leaderboard is already loaded, it saves straight away. Otherwise
		/// it waits first, behind the saving overlay.
		/// </summary>
		void saveScoreOnline()
		{
			if(scoreval > 0 && !continuePage.activeSelf && !string.IsNullOrEmpty(BitCoinManager.Instance.nextTwoDaysTime) 
				&& !string.IsNullOrEmpty(BitCoinManager.Instance.serverTime) && !BitCoinManager.isOutDated)
			{
				if(!BitCoinManager.isLeaderBoardLoaded)
				StartCoroutine(WaitForLeaderboard());
				else
				DisplayFormOrSaveScore();
			}
		}	

		/// <summary>
		/// Spins once per frame until the leaderboard loads or the first Facebook fetch flag is
		/// cleared, then resets both flags before deciding. The overlay's 30 second fail-safe can
		/// hide the block while this loop is still waiting.
		/// </summary>
		IEnumerator WaitForLeaderboard()
		{
			EnableSavingBlock();

			while(!BitCoinManager.isLeaderBoardLoaded && !BitCoinManager.Instance.isFirstGetFB)
			{
				yield return 0;
			}

			BitCoinManager.Instance.isFirstGetFB 	= false;
			BitCoinManager.callLoadingOnceMain 		= true;

			DisableSavingBlock();

			DisplayFormOrSaveScore();
		}

		/// <summary>
		/// Both strings must parse as doubles, or this throws. A save happens only when
		/// nextTwoDaysTime is more than one unit past serverTime. Then a stored non-empty username
		/// sends the score, and no username opens the setup form.
		/// </summary>
		void DisplayFormOrSaveScore()
		{
			if( (double.Parse(BitCoinManager.Instance.nextTwoDaysTime) - double.Parse(BitCoinManager.Instance.serverTime) > 1 ))
			{
				if(ObscuredPrefs.HasKey("username") && !string.IsNullOrEmpty(ObscuredPrefs.GetString("username")))
				{
					BitCoinManager.Instance.SaveScore(scoreval, false);
				}
				else
				{
					ShowUsernameSetUp();
				}	
			}
		}

		public void ShowUsernameSetUp()
		{
			usernameSetupPage.SetActive(true);
			HideHuds();
			SetFBButton();
		}

		/// <summary>
		/// Does nothing until Facebook is initialised. After that the button is greyed out and
		/// unclickable when already logged in, and white and clickable when not.
		/// </summary>
		void SetFBButton()
		{
			if(FBManager.Instance.IsFBInitialized())
			{
				if(FBManager.Instance.IsFBLoggedIn())
				{
					fbButton.GetComponent<UISprite>().color 							= Color.gray;
					fbButton.GetComponentInChildren<UILabel>().color 					= Color.gray;
					fbButton.GetComponent<BoxCollider>().enabled 						= false;
				}
				else
				{
					fbButton.GetComponent<UISprite>().color 							= Color.white;
					fbButton.GetComponentInChildren<UILabel>().color 					= Color.white;
					fbButton.GetComponent<BoxCollider>().enabled 						= true;
				}
			}
		}

		/// <summary>
		/// Checks the name against a profanity list before storing the profile. The name has digits
		/// mapped to letters and is lowercased, and the list is split into one entry per line. A
		/// name is rejected if any entry appears anywhere inside it. For example, "B0b5" is checked
		/// as "bobs". An empty name or a rejected name shows the required-field mark, and nothing
		/// is saved.
		/// </summary>
		public void SaveData()
		{
			bool isRestrictedName 				= false;
			if(!string.IsNullOrEmpty(username.value))
			{
				TextAsset text 					= Resources.Load("profanity/profanityfilters") 			as TextAsset;
				string profanityWords 			= text.text;
				string usernameReplaced 		= ReplaceChars(username.value); 
			
				usernameReplaced 				= usernameReplaced.ToLower();
				profanityWords 					= profanityWords.ToLower();

				foreach(string entry in profanityWords.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
				{
					if(usernameReplaced.Contains(entry))
					{
						 isRestrictedName 		= true;
					}
				}
				
				if(!isRestrictedName)
				{
					ObscuredPrefs.SetString("username", username.value);

					ObscuredPrefs.SetString("email", email.value);

					ObscuredPrefs.SetString("BitCoinWallet", bitcoinWallet.value);

					// The score is sent only if it beats the stored server score, so registering
					// after a lower run saves just the profile fields.
					if(scoreval > BitCoinManager.Instance.playerCurrentScore)
					{
						BitCoinManager.Instance.SaveScore(scoreval, false);
					}

					requiredFieldMark.SetActive(false);
					DontJoinYet();
				}
				else
				{
					requiredFieldMark.SetActive(true);
				}
			}
			else
			{
				requiredFieldMark.SetActive(true);
			}
		}

		/// <summary>
		/// Only the digits 1, 0, 3, 5 and 6 are mapped, and the result is lowercased; other
		/// characters pass through unchanged.
		/// </summary>
		string ReplaceChars(string name)
		{
			name = name.Replace('1', 'i');
			name = name.Replace('0', 'o');
			name = name.Replace('3', 'e');
			name = name.Replace('5', 's');
			name = name.Replace('6', 'g');

			name = name.ToLower();

			return name;
		}

		public void DontJoinYet()
		{
			usernameSetupPage.SetActive(false);
		}

		void EnableAdsButtonForContinueAds()
		{
			continueAds.GetComponent<UISprite>().color 	= Color.white;
			continueAds.GetComponent<BoxCollider>().enabled    	= true;
		}

		void DisableAdsButton()
		{
			adsButton.GetComponent<UISprite>().color 	= Color.gray;
			adsButton.GetComponent<BoxCollider>().enabled    	= false;
		}

		void DisableAdsButtonForContinueAds()
		{
			continueAds.GetComponent<UISprite>().color 	= Color.gray;
			continueAds.GetComponent<BoxCollider>().enabled    	= false;
		}

		/// <summary>
		/// Turns off every entry but the last, which is scaled to zero instead and so stays active.
		/// </summary>
		void HideHuds()
		{
			for(int i = 0; i < hideHud.Length - 1; i++)
			{
				hideHud[i].SetActive(false);
			}

			hideHud[hideHud.Length - 1].transform.localScale  = Vector3.zero;
		}

		void ShowHuds()
		{
			for(int i = 0; i < hideHud.Length - 1; i++)
			{
				hideHud[i].SetActive(true);
			}

			hideHud[hideHud.Length - 1].transform.localScale  = Vector3.one;
		}

		/// <summary>
		/// Saves the best score in the admin tool's slot 21. It writes when no value is stored yet
		/// or when this score beats the stored one. The player's coins go into settings in both
		/// cases.
		/// </summary>
		void SaveBestScore()
		{
			int savedBestScore 						= scoreval;

			if(ObscuredPrefs.HasKey(AdminToolView.data[21]))
			{
				if(savedBestScore > AdminToolView.GetData(21))
				{
					AdminToolView.SaveData(21, savedBestScore);
				}

				gameSettings.SetInventoryCoins(player.GetCoins());
			}
			else
			{
				AdminToolView.SaveData(21, savedBestScore);
				gameSettings.SetInventoryCoins(player.GetCoins());
			}	
		}

		/// <summary>
		/// Resumes play after a continue. The retry count goes up, which raises the next price in
		/// OnGameOver. An ad continue also resets the ad countdown. Score timing is switched back
		/// on, the resurrection signal carries whether an ad paid for it, and the super
		/// availability is checked again.
		/// </summary>
		public void OnRestart(bool isFromAds = false)
		{
			retryCount++;

			if(isFromAds == true)
			{
				adTimer 							= 300.0f;
			}

			playerCheck 							= true;
		
			ressurectOnceSignal.Dispatch(isFromAds);

			continuePage.SetActive(false);
			gameOverPage.SetActive(false);
			OnUpdateCoins(player.coins);

			ShowHuds();

			superInitialCheck.Dispatch();
		}

		public void WatchAdsForFreeContinue()
		{
			GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().ShowAdvertisement();

			metricsManager.RegisterActionByUser(GAME_EVENTS.WATCH_AD_TO_CONTINUE, "WATCH_AD_TO_CONTINUE", 0, string.Empty);

			DisableAdsButtonForContinueAds();

			StopCoroutine("AdTimerValues");
			StartCoroutine("AdTimerValues");
		}

		/// <summary>
		/// Declines a continue or leaves the back menu. An interstitial is shown only when the
		/// continue page was open. Time resumes and the pause flag flips. On the game-over page the
		/// retry count goes back to zero and the online save is tried again, now that the continue
		/// page is closed. Otherwise the HUD comes back.
		/// </summary>
		public void OnClickNo()
		{
		    if(continuePage.activeSelf)
			GameObject.Find("ChartboostExample").GetComponent<ChartboostExample>().ShowInterstitial();

			continuePage.SetActive(false);
			backButtonPage.SetActive(false);
			Time.timeScale  			= 1f;
			isPaused 					= !isPaused;

			onPauseSignal.Dispatch(isPaused);
			if(gameOverPage.activeSelf)
			retryCount 					= 0;

			if(!gameOverPage.activeSelf)
            ShowHuds();

			if(gameOverPage.activeSelf && scoreval > BitCoinManager.Instance.playerCurrentScore && !BitCoinManager.Instance.isBanned)
			{
				saveScoreOnline();
			}
		}

		public void OnRetry()
		{
			ShowHuds();
			onRetry.Dispatch();
			retryCount = 0;
		}

		/// <summary>
		/// Restores time scale before leaving, since a pause or back menu may have set it to zero.
		/// It saves the best score and kill counts, then resets the continue count and ad countdown
		/// for the next run.
		/// </summary>
		public void OnMainMenu()
		{
			Time.timeScale = 1;
			SaveBestScore();
			onGoMainMenu.Dispatch();
			
			SavePrefsData();

			retryCount = 0;
			adTimer = 300.0f;
		}

		/// <summary>
		/// Adds this run's kills to the lifetime totals stored under "m" plus the monster index.
		/// For example, stored "m2" = 10 plus 3 kills saves 13. The per-run array is then reset.
		/// </summary>
		void SavePrefsData()
		{
			for(int i = 0; i < MonsterView.enemyKilled.Length; i++)
			{
				if(ObscuredPrefs.HasKey("m"+i.ToString()))
				{
					int enemyCount = ObscuredPrefs.GetInt("m"+i.ToString());
					ObscuredPrefs.SetInt("m"+i.ToString(), (enemyCount + MonsterView.enemyKilled[i]));
				}
				else
				{
					ObscuredPrefs.SetInt("m"+i.ToString(), MonsterView.enemyKilled[i]);
				}
			}

			ResetMonsterData();
		}

		/// <summary>
		/// A new int array already holds zeros, so the loop only writes values that are zero.
		/// </summary>
		void ResetMonsterData()
		{
			MonsterView.enemyKilled = new int[6];
			for(int i = 0; i < 4; i++)
			{
				MonsterView.enemyKilled[i] = 0;
				MonsterView.enemyKilled[i] = 0;
			}
		}

		/// <summary>
		/// Converts the heart count to a fraction of the bar, using float division so a small count
		/// is not truncated to zero, then clamps the result to a full bar.
		/// </summary>
		public void OnHPPowerUp(int count)
		{

			if(playerHP.value < 1.0f)
			{
				playerHP.value  += (float)count/Player.MAX_LIFE;
			}

			if(playerHP.value > 1f)
			{
				playerHP.value = 1.0f;
			}
		}

		public void OnUpdateCoins(int value)
		{
			coinValue.text = "x" + value.ToString();
		}

		void OnGUI()
		{
			if(AdminToolView.isDebug)
			if(GUI.Button(new Rect(900, 0, 100, 30), "ADMIN TOOL"))
			{
				ShowAdminTool();
			}
		}

		public void HideAdminTool()
		{
			isAdminToolHidden 		= false;
		}

		void ShowAdminTool()
		{
			isAdminToolHidden 		= true;
			showAdminTool.Dispatch();
		}

		public void AdjustHPFromAdminTool()
		{
			playerHP.value 			= 1.0f;
		}

		/// <summary>
		/// Shows the super gauge and drains it over superTimer seconds. After each full second it
		/// drops by 1/superTimer; with the default 5 that is 0.2 per step. When the time runs out,
		/// the gauge is hidden and endSuper is dispatched.
		/// </summary>
		IEnumerator StartSuperTimer()
		{
			superGauge.gameObject.SetActive(true);
			float time 							= 0;
			float counter 						= 0;
			superGauge.value					= 1f;
			while(time <= superTimer)
			{
				time 							+= Time.deltaTime;
				counter 						+= Time.deltaTime;
				if( counter >= 1)
				{
					superGauge.value 			-= 1/superTimer;
					counter 					=  0;
				}
					
				yield return 0;
			}
			superGauge.gameObject.SetActive(false);
			endSuper.Dispatch();
		}

		public void OnFinishSuperCooldown()
		{
			isCoolDown 			= false;
			endSuperCoolDown.Dispatch();
		}

		public void StartSuperTimerTrigger()
		{
			StartCoroutine(StartSuperTimer());
		}

		/// <summary>
		/// Starts a super if the player is alive and has at least the current cost in coins. Each
		/// use raises the cost by 25, so the first costs 0, the next 25 and then 50. It also locks
		/// the button through isCoolDown until OnFinishSuperCooldown clears it.
		/// </summary>
		public void StartPowerUp()
		{
			if( (int) Player.superCoinValue < 0) return;

			if(player.GetCoins() >= Player.superCoinValue && player.isDead == false)
			{
				powerUpUse++;
				isCoolDown 							= true;
				DisableSuperUpButton();
				startSuper.Dispatch();
				StartSuperTimerTrigger();
				Player.superCoinValue 				+= 25;
				powerCost.text = "COST : " + Player.superCoinValue.ToString();
			}
		}

		public void OnSuperAvailable()
		{
			if(isCoolDown)
			return;

			EnableSuperUpButton();
		}

		void DisableSuperUpButton()
		{
			powerUpButton.GetComponent<Collider>().enabled 		= false;
			superGauge.gameObject.SetActive(false);
		}

		public void EnableSuperUpButton()
		{
			if(isCoolDown)
			return;

			powerUpButton.GetComponent<Collider>().enabled 		= true;
		}

		/// <summary>
		/// Shows the first player.life hearts and hides the rest, so life must not exceed
		/// hearts.Length. The avatar sprite is named after the life count. The label reads, for
		/// example, "3", "5 max" at the maximum, or "Dead" at zero or below.
		/// </summary>
		public void UpdateHeartDisplay()
		{
			int i = 0;

			for(; i < player.life; i++)
			{
				hearts[i].SetActive(true);
			}	

			for(; i < hearts.Length; i++)
			{
				hearts[i].SetActive(false);
			}

			hpValue.text 					= player.life.ToString();

			if(player.life >= 0)
			avatar.spriteName 				= player.life.ToString();

			if(player.life >= Player.MAX_LIFE)
			{
				hpValue.text 				+= " max";
			}

			if(player.life <= 0)
			{
				hpValue.text 				= "Dead";
			}

			coinValue.text = "x" + player.GetCoins().ToString();
		}

		/// <summary>
		/// Toggles between the pause screen, with time frozen and the HUD hidden, and play. It is
		/// ignored while the bitcoin message is shown, and pausing closes the back-button page.
		/// </summary>
		public void ClickPause()
		{	
			if(isDisplayingBitCoinMessage)
			return;

			if(isPaused == false)
			{
				pauseScreen.SetActive(true);
				backButtonPage.SetActive(false);
				InitializeControl();
				Time.timeScale = 0;
				HideHuds();
			}
			else
			{
				pauseScreen.SetActive(false);
				Time.timeScale = 1;
				ShowHuds();
			}

			isPaused = !isPaused;

			onPauseSignal.Dispatch(isPaused);
		}

		void OnAchievementDone(string name, bool isBitCoinAchievement, int price)
		{
			achievementMessage.text 		= "You have completed \n["+name+"]";
			achievementNotification.SetBool("showAnimation", true);

			onGetAchievement.Dispatch(name);
		}

		/// <summary>
		/// Dismisses the bitcoin achievement message and restores time scale to 1.
		/// </summary>
		public void ClickClaim()
		{
			isDisplayingBitCoinMessage = false;
			Time.timeScale = 1;
			bitCoinAchievementNotification.SetBool("showAnimationBitCoin", false);
		}

		public void ShareFBScore()
		{
			FacebookManager.Instance.InitializeFBManager();
			FacebookManager.Instance.CallFeed();
		}

		public void OnClickAds()
		{
			GameObject.Find("UnityAd").GetComponent<UnityAdsInterface>().ShowAdvertisement();
			DisableAdsButton();
		}

		/// <summary>
		/// Runs when an ad video finishes. If the continue page is open, the ad pays for an
		/// immediate resurrection. Otherwise the reward coins go to both the player and the stored
		/// inventory, and the reward message is shown.
		/// </summary>
		void OnShowRewardMessage()
		{
			if(continuePage.activeSelf)
			{
				isUsedOnceContinue = true;
				OnRestart(true);
			}
			else
			{
				player.AddCoins(Player.rewardValue);
				gameSettings.AddInventoryCoins(Player.rewardValue);
				rewardMessage.SetActive(true);
			}
		}

		public void CloseRewardMessage()
		{
			rewardMessage.SetActive(false);
		}

		/// <summary>
		/// Only starts a login when not already logged in. It raises the saving overlay and clears
		/// both leaderboard flags, so WaitForLeaderboard waits for a fresh load.
		/// </summary>
		public void LoginFB()
		{
			if(!FBManager.Instance.IsFBLoggedIn())
			{
				EnableSavingBlock();
				BitCoinManager.isEmptyLeaderboards 	= false;
				BitCoinManager.isLeaderBoardLoaded 	= false;
				FBManager.Instance.LogInFB(true);
			}
		}

		public void BuyCoins()
		{
			UnibillManager.Instance.PurchaseCoin();
		}

		/// <summary>
		/// Animates the game-over coin label from its shown value to the player's coins. The lerp
		/// parameter grows with time, so once it reaches 1 Lerp returns the target exactly and the
		/// loop ends. The label must hold a number float.Parse can read.
		/// </summary>
		IEnumerator AnimateCoinChange()
		{
			float currentCoins					= float.Parse(gameoverCoins.text);
			float target 						= float.Parse(player.GetCoins().ToString());
			float timeParam 					= 0;
			float speed 						= 1;

			while(currentCoins != target)
			{
				gameoverCoins.text 				= currentCoins.ToString("n0");
				currentCoins 					= Mathf.Lerp(currentCoins, target, timeParam);
				timeParam 						+= Time.deltaTime * speed;
				yield return 0;
			}

			gameoverCoins.text 					= player.GetCoins().ToString("n0");
		}

		/// <summary>
		/// A completed purchase adds goldPurchase (750) coins to the player, animates the label,
		/// and persists the new total to settings.
		/// </summary>
		void OnSuccessBuying()
		{
			player.AddCoins(goldPurchase);
			StartCoroutine(AnimateCoinChange());
			gameSettings.SetInventoryCoins(player.GetCoins());
			onSuccessPurchaseCoin.Dispatch();
		}
	}
}
