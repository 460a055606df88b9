/*
 * Runs a manual test harness for the bitcoin and App42 plugins from Unity's immediate-mode GUI.
 * Awake authenticates the Unity social user and loads achievements, and only after that does OnGUI
 * show the test buttons. Each button starts an asynchronous chain of plugin calls whose success
 * and failure handlers are local delegates sharing one retry counter. A failed step that still has
 * retries left puts a delegate that repeats it into retryDelegates and sets errorNeedRetry. OnGUI
 * then shows a retry button that runs those delegates one per click, in the order they failed, and
 * the reset button clears the queue and plugin state and reloads the first scene.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System;
using System.Collections.Generic;

namespace soltalor
{
	
	public class LANRITORBitcoinPluginTester : MonoBehaviour 
	{
		/* 
		 * Runs test cases to make sure plugin is working as indended. 
		 * For server side custom code tests, make sure the related 
		 * custom code is in the server first.
		 */
	
		protected bool isStartedSocialApi = false;		
		/// <summary>
		/// Makes OnGUI show the retry button. Failure handlers that still have retries left set it,
		/// and it is cleared when the last queued retry is taken.
		/// </summary>
		protected bool errorNeedRetry = false;
		/// <summary>
		/// Pending retry actions in the order their steps failed. OnGUI runs one per retry click,
		/// passing null, and the reset button empties the queue.
		/// </summary>
		private Queue<LANRITORPlugin.LANRITORPluginEventHandler> retryDelegates = new Queue<LANRITORPlugin.LANRITORPluginEventHandler>();
		
		/// <summary>
		/// Conversion result text set by GetBankData. The rate label is drawn only once this is
		/// non-empty.
		/// </summary>
		private string usDollarsToBitcoin = string.Empty;
		/// <summary>
		/// Backing text of the amount field. AcquireBitcoins parses it as a float and only logs an
		/// error when parsing fails.
		/// </summary>
		private string guiCurrBitCoinAmount = string.Empty;
		/// <summary>
		/// Read again each time AcquireBitcoins or its queued retry calls the plugin, so an address
		/// edited before clicking retry is the one sent.
		/// </summary>
		private string guiBitCoinAddress = string.Empty;
		
		private static readonly string ERROR_INVALID_FLOAT = "ERROR - non-float amount passed";
		
		/// <summary>
		/// Static, so it keeps its value across the scene reload done by reset; reset sets it back
		/// to true so the reloaded scene handles its authentication result again.
		/// </summary>
		private static  bool runonce = true;
		
		
		/************ Backend initialization data *************/
		private static readonly string TEST_USER_NAME = "demoAppUser";
		private static readonly string TEST_USER_PASS = "TEST_USER_PASSWORD_PLACEHOLDER";
		private static readonly string TEST_USER_EMAIL = "tester@mail.example";
		/// <summary>
		/// Enum member cast to the integer app index that the plugin calls take. The main test user
		/// and all indexed test data are created under this app.
		/// </summary>
		private static readonly int TEST_APP_INDEX = (int)LANRITORApp42PluginConfig.APPS.OH_CROP;
		private static readonly string TEST_LEADERBOARD_TOP_SCORES = "OhCrop";
		/// <summary>
		/// Leaderboard names that AwardTopRankers puts into the request body for the custom code.
		/// </summary>
		public static readonly string[] TEST_REWARDS_LEADERBOARDS = new string[]{TEST_LEADERBOARD_TOP_SCORES};
		
		/// <summary>
		/// Public, so Unity serializes it and it can be set in the Inspector. When it is empty, the
		/// test backend setup skips setting an admin key on its services.
		/// </summary>
		public string TEST_ADMIN_KEY = string.Empty;
		
		/************************************************/
		
		
		protected void Awake()
		{
			Debug.Log("called awake");
		    // Authentication completes asynchronously, and ProcessAuthentication receives the
		    // result later.
		    Social.localUser.Authenticate(ProcessAuthentication);
		}
		
		protected void ProcessAuthentication(bool success) 
		{
	        // Ignores repeated results until reset sets the flag again.
	        if (runonce)
	        {
				runonce = false;
				
		        // Achievements are loaded whether or not authentication succeeded, so the GUI
		        // unlocks in both cases.
		        if (success == true) 
				{
		            Debug.Log("Authenticated, checking achievements");
		            Social.LoadAchievements(ProcessLoadedAchievements);
				}
				else
				{
					Debug.Log("Failed to authenticate");
					Social.LoadAchievements(ProcessLoadedAchievements);
				}
	        }
		}

		void ProcessLoadedAchievements (UnityEngine.SocialPlatforms.IAchievement[] achievements)
		{
		       if (achievements.Length == 0)
		            Debug.Log("Error: no achievements found");
		       else
		            Debug.Log("Got "+achievements.Length+" achievements");
	
		       // Set after any achievements result, even an empty one; this is the only thing that
		       // lets OnGUI draw the test controls.
		       isStartedSocialApi = true;
		}
		
		
		protected void Start()
		{
		}


		protected void OnGUI()
		{
			GUILayout.Label("elapsed time: " + Mathf.RoundToInt(Time.timeSinceLevelLoad));

			if (GUILayout.Button("reset"))
			{	
				Debug.Log("resetting...");
				// Queued retries and the static flag are cleared, and both plugins reset, before
				// the reload, so no retry from the old session runs afterwards and authentication
				// is handled anew.
				retryDelegates.Clear();
				runonce = true;
				LANRITORBitcoinPlugin.Reset();
				LANRITORApp42Plugin.Reset();
				
				Application.LoadLevel(0);
			}
			
			// Until achievements have loaded nothing below is drawn, including the retry button.
			if (!isStartedSocialApi)
			{
				
				GUILayout.Label("starting unity's social api first...");
				return;
			}
			
			if (errorNeedRetry)
			{
				// Retries run first-in first-out. With two queued, the first click runs one and
				// keeps the button, and the second click hides it and runs the last one.
				if (GUILayout.Button("retry"))
				{
					// hide the button
					if (retryDelegates.Count <= 1)
					{
						errorNeedRetry = false;
					}
					
					// The flag is cleared before the last retry runs; if that retry fails again,
					// its handler enqueues another and sets the flag back.
					retryDelegates.Dequeue().Invoke(null);
				}
			}
			
			this.DoOneGUIColumn();
		}
		
		protected void DoOneGUIColumn()
		{
			// Before a service API exists for the admin app, only the initialize button is
			// offered; the else branch shows every other action.
			if (!LANRITORApp42Plugin.IsAppInitialized(LANRITORBitcoinPlugin.adminUserName, LANRITORBitcoinPlugin.app42BitcoinAppIndex))
			{
				if (GUILayout.Button("initialize app42"))
				{	
					this.InitializeApp42();
				}
			}
			else if (LANRITORApp42Plugin.IsAppInitialized(LANRITORBitcoinPlugin.adminUserName, LANRITORBitcoinPlugin.app42BitcoinAppIndex))
			{
				if (GUILayout.Button("initialize test backend (runonce - test only)"))
				{	
					this.InitializeTestBackend();
				}
				
				if (GUILayout.Button("initialize app backend (runonce)"))
				{	
					this.InitializeAppBackend();
				}
				
				if (!string.IsNullOrEmpty(this.usDollarsToBitcoin))
				{
					GUILayout.Label("bitcoins available: " + this.usDollarsToBitcoin + " bitcoins");
				}
				
				if (GUILayout.Button("get bank data"))
				{	
					this.GetBankData();
				}
				

				GUILayout.BeginHorizontal();
				GUILayout.Label("bitcoins to exchange: ");
				// TextField returns the edited text each frame, so assigning it back is what keeps
				// the typed value.
				this.guiCurrBitCoinAmount = GUILayout.TextField(this.guiCurrBitCoinAmount,  GUILayout.Width(300));
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
				GUILayout.Label("bitcoins address: ");
				this.guiBitCoinAddress = GUILayout.TextField(this.guiBitCoinAddress,  GUILayout.Width(Screen.width/2));
				GUILayout.EndHorizontal();
				
				if (GUILayout.Button("exchange bits for in-app currency"))
				{
					this.AcquireBitcoins();
				}
				
				if (GUILayout.Button("test custom code - awardtoprankers"))
				{
					this.AwardTopRankers();
				}
			}
		}
		
		protected void InitializeApp42()
		{
			// On success the plugin passes the service API dictionary key as a string, which is
			// cast here for logging.
			LANRITORPlugin.LANRITORPluginEventHandler OnSuccess = delegate(object data) 
			{
				Debug.Log("successfully created app42 serviceApiDictionaryKey: " + (string)data);
			};
			LANRITORPlugin.LANRITORPluginEventHandler OnFail = delegate(object data) 
			{
				Debug.Log("failed to create app42 serviceApiDictionaryKey");
			};
			
			// Unlike the other actions, this one has no retry; a failure is only logged.
			LANRITORApp42Plugin.StartPlugin(LANRITORBitcoinPlugin.adminUserName, LANRITORBitcoinPlugin.app42BitcoinAppIndex, OnSuccess, OnFail);
		}
		
		protected void InitializeTestBackend()
		{	
			// One counter is shared by every failure handler below, so the whole chain gets three
			// retries in total, not three per step. The test retries-- > 0 passes for 3, 2 and 1,
			// and the fourth failure only logs an error.
			int retries = 3;
			// Declared as null first so the delegates can refer to themselves and to each other
			// when they enqueue retries.
			LANRITORPlugin.LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPlugin.LANRITORPluginEventHandler OnFail = null;
			
			OnSuccess = delegate(object data) 
			{
				/*
				 * create test users and do initialization necessary. 
				 * make sure to create all the named access via admin panel and app42 support.
				 */
				string serviceAPIDictionaryKey = LANRITORApp42Plugin.ConstructServiceAPIDictionaryKey(TEST_USER_NAME, TEST_APP_INDEX.ToString());
				// Looks up the service API that StartPlugin registered for the test user and app,
				// using the same key construction.
				com.shephertz.app42.paas.sdk.csharp.ServiceAPI serviceApi = LANRITORApp42Plugin.serviceAPIs[serviceAPIDictionaryKey]; 
				
				com.shephertz.app42.paas.sdk.csharp.user.UserService userService = serviceApi.BuildUserService();
				com.shephertz.app42.paas.sdk.csharp.game.GameService gameService = serviceApi.BuildGameService();
				com.shephertz.app42.paas.sdk.csharp.game.ScoreBoardService scoreboardService = serviceApi.BuildScoreBoardService();
				com.shephertz.app42.paas.sdk.csharp.storage.StorageService storageService = serviceApi.BuildStorageService();
				
				UnityCallBack callbackNewUser = new UnityCallBack();
				callbackNewUser.OnCallbackSuccess = delegate(System.Object dataNewUser)
				{
					Debug.Log("result: " + dataNewUser);
					com.shephertz.app42.paas.sdk.csharp.user.User testUser = (com.shephertz.app42.paas.sdk.csharp.user.User) dataNewUser;
					
					// The new user's session is attached to the user service, and the same session
					// id is passed to every indexed test user upsert below.
					userService.SetSessionId(testUser.sessionId);
					if (!string.IsNullOrEmpty(this.TEST_ADMIN_KEY))
					{
						gameService.SetAdminKey(this.TEST_ADMIN_KEY);
						storageService.SetAdminKey(this.TEST_ADMIN_KEY);
						scoreboardService.SetAdminKey(this.TEST_ADMIN_KEY);
					}
					
					// do game and score creation
					
					UnityCallBack callbackCreateGameTopRanked = new UnityCallBack();
					// Setup runs strictly in sequence: create the main user, then create the game
					// twice, then the indexed users, then their scores. Each step starts only from
					// the previous step's success.
					callbackCreateGameTopRanked.OnCallbackSuccess = delegate(System.Object dataNewGameTopRanked) 
					{
						// toprank
						
						// topscores and topranks game would have the same name
						Debug.Log("finished creating topranked game");
						UnityCallBack callbackCreateGameTopScores = new UnityCallBack();
						callbackCreateGameTopScores.OnCallbackSuccess = delegate(System.Object dataNewGameTopScores) 
						{
							// topscores
							Debug.Log("finished creating topscores game");
							
							// create test user data
							int testUserIndex = 1;
							// The loop runs through callbacks: each upsert's success creates the
							// next user. testUserIndex starts at 1 and is compared before it is
							// incremented, so after user 15 succeeds the test 15 < 15 fails and
							// the chain moves on. Users 1 to 15 are created in order.
							int maxTestUsers = 15;
							UnityCallBack callbackNewTestUser = new UnityCallBack();
							callbackNewTestUser.OnCallbackSuccess = delegate(System.Object dataNewTestUser) 
							{
								if (testUserIndex++ < maxTestUsers)
								{
									// The same handler is passed back in as the success callback,
									// which drives the next iteration.
									CreateIndexedTestUser(testUserIndex, testUser.sessionId, callbackNewTestUser.OnCallbackSuccess, callbackNewTestUser.OnCallbackFail);
								}
								else
								{
									Debug.Log("finished creating test user data");
									
									// get/set previous scores
									testUserIndex = 1;
									// Scores use the same counting. The chain reads testuser_1's
									// last score first, and each success moves to the next name
									// until testuser_15.
									UnityCallBack callbackGetScore = new UnityCallBack();
									callbackGetScore.OnCallbackSuccess = delegate(System.Object dataGetScore) 
									{
										if (testUserIndex++ < maxTestUsers)
										{
											scoreboardService.GetLastGameScore("testuser_" + testUserIndex, callbackGetScore);
										}
										else
										{
											Debug.Log("finished getting/setting user scores");
										}
									};
									
									callbackGetScore.OnCallbackFail = delegate(System.Object dataGetScore) 
									{
										// A not-found error means the user has no score yet. One
										// equal to its index is saved (testuser_4 gets 4.0), and
										// the save's success continues the chain as if the read
										// had succeeded. Any other error ends the chain through
										// OnFail.
										if ((dataGetScore as com.shephertz.app42.paas.sdk.csharp.App42NotFoundException) != null)
										{
											UnityCallBack callbackSaveScore = new UnityCallBack();
											callbackSaveScore.OnCallbackSuccess = delegate(System.Object dataNewScore) 
											{
												callbackGetScore.OnCallbackSuccess(dataNewScore);
											};
											callbackSaveScore.OnCallbackFail = delegate(System.Object dataNewScore) 
											{
												// Failures anywhere in the chain go to the outer
												// OnFail, whose retry restarts from StartPlugin and
												// replays the whole setup from the beginning.
												OnFail("can't save test user score: " + testUserIndex);
											};
											scoreboardService.SaveUserScore(TEST_LEADERBOARD_TOP_SCORES, "testuser_" + testUserIndex, (double) testUserIndex, callbackSaveScore);
										}
										else
										{
											OnFail("can't get test user score: " + testUserIndex);
										}
									};
									
									scoreboardService.GetLastGameScore("testuser_" + testUserIndex, callbackGetScore);
								}		
							};
							
							callbackNewTestUser.OnCallbackFail = delegate(System.Object dataNewTestUser) 
							{
								OnFail("can't save test user: " + testUserIndex);
							};
							
							CreateIndexedTestUser(testUserIndex, testUser.sessionId, callbackNewTestUser.OnCallbackSuccess, callbackNewTestUser.OnCallbackFail);
						};
						callbackCreateGameTopScores.OnCallbackFail = delegate(System.Object dataNewGameTopScores) 
						{
							// Only a bad-parameter exception with error code 3000 is passed over,
							// which lets a rerun of this setup get through the create step. Any
							// other code or exception type falls through to OnFail.
							if ((dataNewGameTopScores as com.shephertz.app42.paas.sdk.csharp.App42BadParameterException) != null)
							{
								com.shephertz.app42.paas.sdk.csharp.App42BadParameterException ex = (com.shephertz.app42.paas.sdk.csharp.App42BadParameterException) dataNewGameTopScores;
								if (ex.GetAppErrorCode() == 3000)
								{
									// already exists so pretend it worked
									callbackCreateGameTopScores.OnCallbackSuccess(null);
									return;
								}
							}
							
							OnFail("can't create topscores game");
						};
						// The same leaderboard constant is used as both the game's name and its
						// description.
						gameService.CreateGame(TEST_LEADERBOARD_TOP_SCORES, TEST_LEADERBOARD_TOP_SCORES, callbackCreateGameTopScores);
					};
					
					callbackCreateGameTopRanked.OnCallbackFail = delegate(System.Object dataNewGameTopRanked) 
					{
						if ((dataNewGameTopRanked as com.shephertz.app42.paas.sdk.csharp.App42BadParameterException) != null)
						{
							com.shephertz.app42.paas.sdk.csharp.App42BadParameterException ex = (com.shephertz.app42.paas.sdk.csharp.App42BadParameterException) dataNewGameTopRanked;
							if (ex.GetAppErrorCode() == 3000)
							{
								// already exists so pretend it worked
								callbackCreateGameTopRanked.OnSuccess(null);
								return;
							}
						}
						
						OnFail("can't create topranked game");
					};
					gameService.CreateGame(TEST_LEADERBOARD_TOP_SCORES, TEST_LEADERBOARD_TOP_SCORES, callbackCreateGameTopRanked);
				};
				
				// A failure here retries only CreateUser, reusing the same success and failure
				// handlers, and it draws on the shared counter.
				callbackNewUser.OnCallbackFail = delegate(System.Object dataNewUser) 
				{
					Debug.Log("failed to create test user");
					
					if (retries-- > 0)
					{
						this.errorNeedRetry = true;
						retryDelegates.Enqueue(delegate(object retryData) {
							LANRITORApp42Plugin.CreateUser(TEST_USER_NAME, TEST_APP_INDEX, TEST_USER_NAME, TEST_USER_PASS, TEST_USER_EMAIL, callbackNewUser.OnCallbackSuccess, callbackNewUser.OnCallbackFail);
						});
					}
					else
					{
						Debug.LogError("ERROR, retried multiple times already");
					}
					
				};
				
				LANRITORApp42Plugin.CreateUser(TEST_USER_NAME, TEST_APP_INDEX, TEST_USER_NAME, TEST_USER_PASS, TEST_USER_EMAIL, callbackNewUser.OnCallbackSuccess, callbackNewUser.OnCallbackFail);
			};
			
			// Also receives message strings from deeper steps but logs only a fixed text; its
			// retry calls StartPlugin again with these same handlers.
			OnFail = delegate(object data) 
			{
				Debug.Log ("failed to initialize app backend");
				
				if (retries-- > 0)
				{
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData) {
						LANRITORApp42Plugin.StartPlugin(TEST_USER_NAME, TEST_APP_INDEX, OnSuccess, OnFail);
					});
				}
				else
				{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			
			LANRITORApp42Plugin.StartPlugin(TEST_USER_NAME, TEST_APP_INDEX, OnSuccess, OnFail);
		}
		
		/// <summary>
		/// Builds a user record whose address, fbid and name all end in the index (index 3 gives
		/// bitcoinaddress_3, fbid_3 and testuser_3). It serializes the record with JsonFx and sends
		/// it to the bitcoin user collection under the test user and app, passing NAME and the
		/// record's name as the key and value to match.
		/// </summary>
		protected void CreateIndexedTestUser(int testUserIndex, string sessionId, LANRITORPlugin.LANRITORPluginEventHandler OnSuccess, LANRITORPlugin.LANRITORPluginEventHandler OnFail)
		{
			ModelBitcoinUser testBitcoinUser = new ModelBitcoinUser();
			testBitcoinUser.bitcoinAddress = "bitcoinaddress_" + testUserIndex;
			testBitcoinUser.fbid = "fbid_" + testUserIndex;
			testBitcoinUser.name = "testuser_" + testUserIndex;
			string dataBitcoinUser = JsonWriter.Serialize(testBitcoinUser);
			LANRITORApp42Plugin.UpdateOrInsertUserDataByKeyValue(TEST_USER_NAME, TEST_APP_INDEX, sessionId, LANRITORBitcoinPlugin.COLLECTION_BITCOIN_USER, LANRITORBitcoinPlugin.NAME, testBitcoinUser.name, dataBitcoinUser, OnSuccess, OnFail);
		}
		
		protected void InitializeAppBackend()
		{	
			// Shared by the backend initialization and the bank data save, three retries in total.
			int retries = 3;
			
			LANRITORPlugin.LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPlugin.LANRITORPluginEventHandler OnFail = null;
			
			// Only after the app backend succeeds is the initial bank data written, so the two
			// calls never run at the same time.
			OnSuccess = delegate(object data) 
			{
				Debug.Log("now saving initial bank data");
				
				LANRITORPlugin.LANRITORPluginEventHandler OnSuccessBankData = null;
				LANRITORPlugin.LANRITORPluginEventHandler OnFailBankData = null;
				
				OnSuccessBankData = delegate(object dataBank) 
				{
					Debug.Log("successfully initialized app backend");
				};
				OnFailBankData = delegate(object dataBank) 
				{
					Debug.Log("failed to save initial bank data: " + dataBank);
					
					// Retries only the bank data save, keeping the completed backend
					// initialization.
					if (retries-- > 0)
					{
						this.errorNeedRetry = true;
						retryDelegates.Enqueue(delegate(object retryData) {
							LANRITORBitcoinPlugin.InitializeBankData( OnSuccessBankData, OnFailBankData);
						});
					}
					else
					{
						Debug.LogError("ERROR, retried multiple times already");
					}
				};
				
				LANRITORBitcoinPlugin.InitializeBankData( OnSuccessBankData, OnFailBankData);
			};
			
			
			OnFail = delegate(object data) 
			{
				Debug.Log ("failed to initialize app backend");
				
				// Repeats the backend initialization with the same handlers, so its success still
				// leads on to the bank data save.
				if (retries-- > 0)
				{
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData) {
						LANRITORApp42Plugin.InitializeAppBackend(LANRITORBitcoinPlugin.adminUserName, LANRITORBitcoinPlugin.app42BitcoinAppIndex, OnSuccess, OnFail);
					});
				}
				else
				{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			
			LANRITORApp42Plugin.InitializeAppBackend(LANRITORBitcoinPlugin.adminUserName, LANRITORBitcoinPlugin.app42BitcoinAppIndex, OnSuccess, OnFail);
		}
		
		protected void GetBankData()
		{
			int retries = 3;
			
			LANRITORPlugin.LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPlugin.LANRITORPluginEventHandler OnFail = null;
			
			// Once bank data has loaded, the bank amount, converted to int, is passed to the
			// conversion rate request.
			OnSuccess = delegate(object data) 
			{
				Debug.Log ("loaded bank data: " + LANRITORBitcoinPlugin.bitCoinBank.ToString() + ", now getting conversion rate");

				LANRITORPlugin.LANRITORPluginEventHandler OnConversionSuccess = null;
				LANRITORPlugin.LANRITORPluginEventHandler OnConversionFail = null;
				OnConversionSuccess = delegate(object dataConversion) 
				{
					// The rate is stored as float text, and the label in DoOneGUIColumn shows it
					// from the next GUI pass on.
					this.usDollarsToBitcoin = Convert.ToSingle(dataConversion).ToString();
					Debug.Log ("successfully finished loading bank data and conversion rate: ");
					Debug.Log ("1 usd is currently equivalent to " + this.usDollarsToBitcoin + " bitcoins");
				};
				OnConversionFail = delegate(object dataConversion) 
				{
					Debug.Log ("failed to get conversion rate");
					
					if (retries-- > 0)
					{
						this.errorNeedRetry = true;
						retryDelegates.Enqueue(delegate(object retryData) {
							// The bank amount is read again when the retry runs, not when the
							// failure happened.
							LANRITORBitcoinPlugin.GetConversionRates(Convert.ToInt32(LANRITORBitcoinPlugin.bitCoinBank.amount), OnConversionSuccess, OnConversionFail);
						});
					}
					else
					{
						Debug.LogError("ERROR, retried multiple times already");
					}
				};
				
				LANRITORBitcoinPlugin.GetConversionRates(Convert.ToInt32(LANRITORBitcoinPlugin.bitCoinBank.amount), OnConversionSuccess, OnConversionFail);
			};
			
			
			OnFail = delegate(object data) 
			{
				Debug.Log ("failed to load bank data");
				
				if (retries-- > 0)
				{
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData) {
						// A retry of the load repeats the same handlers, so a later success still
						// goes on to fetch the conversion rate.
						LANRITORBitcoinPlugin.GetBitCoinData(OnSuccess, OnFail);
					});
				}
				else
				{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			
			LANRITORBitcoinPlugin.GetBitCoinData(OnSuccess, OnFail);
		}
		
		protected void AcquireBitcoins()
		{
			float floatBitcoinAmt = 0;
			int retries = 3;
			
			// float.TryParse without a culture argument follows the current culture's number
			// format. When it fails, nothing is sent and no retry is queued.
			if (!float.TryParse(this.guiCurrBitCoinAmount, out floatBitcoinAmt))
			{
				Debug.Log(ERROR_INVALID_FLOAT);
				return;
			}
			
			LANRITORPlugin.LANRITORPluginEventHandler OnSuccess = null; 
			LANRITORPlugin.LANRITORPluginEventHandler OnFail = null; 
			
			OnSuccess = delegate(object data) 
			{
				Debug.Log ("successfully saved bitcoin transaction");
			};
			OnFail = delegate(object data) 
			{
				Debug.Log ("failed to save bitcoin transaction");
				
				if (retries-- > 0)
				{
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData) {
						// The amount is the local parsed at click time, while the address is read
						// from the field when the retry runs.
						LANRITORBitcoinPlugin.AcquireBitCoinsForAddress(this.guiBitCoinAddress, floatBitcoinAmt, OnSuccess, OnFail);
					});
				}
				else
				{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			
			LANRITORBitcoinPlugin.AcquireBitCoinsForAddress(this.guiBitCoinAddress, floatBitcoinAmt, OnSuccess, OnFail);
		}
		
		protected void AwardTopRankers()
		{
			int retries = 3;
			
			// The body becomes a JSON object whose leaderboards member is an array of every name
			// in TEST_REWARDS_LEADERBOARDS, here the single name OhCrop.
			SimpleJSON.JArray jArrayLeaderBoards = new SimpleJSON.JArray();
			for (int i=0;i<TEST_REWARDS_LEADERBOARDS.Length;i++)
			{
				jArrayLeaderBoards.Add(TEST_REWARDS_LEADERBOARDS[i]);
			}
			SimpleJSON.JSONClass jsonBody = new SimpleJSON.JSONClass();
			jsonBody.Add("leaderboards", jArrayLeaderBoards);

			string targetUserName = "TargetApp";
			// The custom code runs against this target app, so it needs its own service API,
			// separate from the admin app used elsewhere.
			int targetAppIndex = (int)LANRITORApp42PluginConfig.APPS.CRITTERCAMP_TEST_ACL;
			
			// Runs the custom code call. It is invoked directly when the target app is ready, or
			// from the StartPlugin success below.
			LANRITORPlugin.LANRITORPluginEventHandler OnAppInitialized = delegate(object data) 
			{
				LANRITORPlugin.LANRITORPluginEventHandler OnSuccess = null; 
				LANRITORPlugin.LANRITORPluginEventHandler OnFail = null; 
				
				OnSuccess = delegate(object dataInitialized) 
				{
					Debug.Log ("successfully ran custom code awardtoprankers");
				};
				OnFail = delegate(object dataInitialized) 
				{
					Debug.Log ("failed to run custom code awardtoprankers: " + dataInitialized);
				
					// This counter is also used by StartPlugin failures, so failures in both steps
					// share three retries.
					if (retries-- > 0)
					{
						this.errorNeedRetry = true;
						retryDelegates.Enqueue(delegate(object retryData) {
							LANRITORBitcoinPlugin.AwardTopRankers(targetUserName, targetAppIndex, string.Empty, jsonBody, OnSuccess, OnFail);
						});
					}
					else
					{
						Debug.LogError("ERROR, retried multiple times already");
					}
				};
				
				LANRITORBitcoinPlugin.AwardTopRankers(targetUserName, targetAppIndex, string.Empty, jsonBody, OnSuccess, OnFail);
			};
			
			// Skips StartPlugin when a service API for the target app already exists.
			if (LANRITORApp42Plugin.IsAppInitialized(targetUserName, targetAppIndex))
			{
				OnAppInitialized(null);
			}
			else
			{
				LANRITORPlugin.LANRITORPluginEventHandler OnSuccessStartPlugin = null; 
				LANRITORPlugin.LANRITORPluginEventHandler OnFailStartPlugin = null; 
				
				OnSuccessStartPlugin = delegate(object dataInitialized) 
				{
					Debug.Log ("successfully created serviceapi for target app");
					OnAppInitialized(null);
				};

				OnFailStartPlugin = delegate(object dataInitialized) 
				{
					Debug.Log ("failed to create serviceapi for target app");
					
					if (retries-- > 0)
					{
						this.errorNeedRetry = true;
						retryDelegates.Enqueue(delegate(object retryData) {
							LANRITORApp42Plugin.StartPlugin(targetUserName, targetAppIndex, OnSuccessStartPlugin, OnFailStartPlugin);
						});
					}
					else
					{
						Debug.LogError("ERROR, retried multiple times already");
					}
				};
				
				LANRITORApp42Plugin.StartPlugin(targetUserName, targetAppIndex, OnSuccessStartPlugin, OnFailStartPlugin);
			}
		}
	}
}
