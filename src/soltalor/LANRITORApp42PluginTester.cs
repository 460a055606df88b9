using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.storage;
using JsonFx.Json;
using LANRITORPluginEventHandler = LANRITORPlugin.LANRITORPluginEventHandler;
using DeviceType = com.shephertz.app42.paas.sdk.csharp.pushNotification.DeviceType;

namespace soltalor
{
	public class LANRITORApp42PluginTester : MonoBehaviour
	{
		static readonly string GUEST_USERNAME = "guestUser";
		static readonly string TEST_COLLECTION = "TestCollection";
		static readonly string DATA_KEY = "dataKey";

		// variables
		protected int aclAppIndex;
		protected int nonAclAppIndex;

		// for user login functionality
		protected User aclLoggedInUser;
		protected User nonAclLoggedInUser;

		protected bool isStartedSocialApi;
		protected bool errorNeedRetry;
		// exposed variables
		public string testClientVersion;
		public string newUserName;
		public string newUserPassword;
		public string newUserEmail;
		public string loginUserName;
		public string loginUserPassword;
		public string loginUserEmail;
		public string dummyDataKey;
		public string dummyDataValue;
		public string fileNameToGet;
		public string fileNameToGetVersion;
		public string fbLinkPostLink;
		public string fbLinkPostMessage;
		public string fbLinkPostPicUrl;
		public string fbLinkPostFileName;
		public string fbLinkPostDescription;
		public string fbUpdateStatusStr;
		public string fbPostToWallLocalFileName;
		public string fbPostToWallLocalFilePath;
		public string avatarName;
		public string avatarDescription;

		private Queue<LANRITORPluginEventHandler> retryDelegates = new Queue<LANRITORPluginEventHandler>();

		static bool runonce = true;
		protected void Awake() {
			Debug.Log("called awake");
			Social.localUser.Authenticate(ProcessAuthentication);
		}
		
		protected void ProcessAuthentication(bool success) {
			if(runonce) {
				runonce = false;
				if (success) {
					Debug.Log("Authenticated, checking achievements");
					
					// Request loaded achievements, and register a callback for processing them
					Social.LoadAchievements(ProcessLoadedAchievements);
				}
				else {
					Debug.Log("Failed to authenticate");
					// fail silently
					Social.LoadAchievements(ProcessLoadedAchievements);
				}
			}
		}
		
		void ProcessLoadedAchievements (IAchievement[] achievements)
		{
			if (achievements.Length == 0)
			{
				Debug.Log("Error: no achievements found");
			} else {
				Debug.Log("Got "+achievements.Length+" achievements");
			}
			isStartedSocialApi = true;
			
			LANRITORApp42Plugin.SetNotificationInitCallback(OnInitApp42Push);
			LANRITORApp42Plugin.SetNotificationReceivedCallback(OnReceivedApp42Push);
		}
		
		protected void OnInitApp42Push(System.Object data) {
			Debug.Log("App42 push init finished: "+data);
		}
		
		protected void OnReceivedApp42Push(System.Object data) {
			Debug.Log("App42 push receive finished: "+data);
		}

		protected void Start() {
			aclAppIndex = (int)LANRITORApp42PluginConfig.APPS.CRITTERCAMP_TEST_ACL;
			nonAclAppIndex = LANRITORApp42PluginConfig.currentApp;
		}

		protected void OnGUI(){
			GUILayout.Label("elapsed time: "+Mathf.RoundToInt(Time.timeSinceLevelLoad));
			GUILayout.Label("device key: "+LANRITORApp42Plugin.pushDeviceToken);
			
			if(GUILayout.Button("reset")){
				Debug.Log("resetting...");
				retryDelegates.Clear();
				runonce = true;
				LANRITORFacebookPlugin.Reset();
				LANRITORApp42Plugin.Reset();
				Application.LoadLevel(0);
			}
			
			if(!isStartedSocialApi){
				GUILayout.Label("starting unity's social api first...");
				return;
			}
			
			// retry button
			if(errorNeedRetry){
				if(GUILayout.Button("retry")){
					if(retryDelegates.Count <= 1){
						errorNeedRetry = false;
					}
					retryDelegates.Dequeue().Invoke(null);
				}
			}

			GUILayout.BeginHorizontal();
			// left column - ACL app
			OnGUIAppColumn(true);

			// right column - Non-ACL app
			OnGUIAppColumn(false);
			GUILayout.EndHorizontal();
		}

		protected void OnGUIAppColumn(bool isACLApp){
			GUILayout.BeginVertical(GUILayout.Width(Screen.width/2));
			if(isACLApp){
				GUILayout.Label("ACL app");
				DoOneGUIAppColumn(aclLoggedInUser, aclAppIndex);
			}else{
				GUILayout.Label("Non-ACL app");
				DoOneGUIAppColumn(nonAclLoggedInUser, nonAclAppIndex);
			}
			GUILayout.EndVertical();
		}

		protected void DoOneGUIAppColumn(User aclBasedLoggedInUser, int aclBasedAppIndex){
			// initialize app42 for the respective app
			if(!LANRITORApp42Plugin.IsAppInitialized(GUEST_USERNAME, aclBasedAppIndex) && GUILayout.Button("initialize app42")){
				InitializeApp42(GUEST_USERNAME, aclBasedAppIndex);
			}else{
				// ======= APP42 - common functionality - requires app42 initialization =======
				if(LANRITORApp42Plugin.IsAppInitialized(GUEST_USERNAME, aclBasedAppIndex)){

					// initialize app backend
					if(GUILayout.Button("initialize app backend (runonce)")){
						InitializeAppBackend(GUEST_USERNAME, aclBasedAppIndex);
					}

					// check client version
					if(GUILayout.Button("check client version")){
						CheckClientVersion(GUEST_USERNAME, aclBasedAppIndex);
					}
					
					// create new user
					if(GUILayout.Button("create new user")){
						CreateUser(GUEST_USERNAME, aclBasedAppIndex);
					}

					// test get file
					if(GUILayout.Button("test get file")){
						GetFile(GUEST_USERNAME, aclBasedAppIndex);
					}

					// ======= APP42 user account functionality =======
					if(aclBasedLoggedInUser != null){
						GUILayout.Label("latest created/logged in username: "+aclBasedLoggedInUser.userName);
						
						// logout user
						if(aclBasedLoggedInUser.sessionId != null && GUILayout.Button("logout user (app42)")){
							LogoutUser(aclBasedLoggedInUser.userName, aclBasedAppIndex, aclBasedLoggedInUser.sessionId);
						}

						// test update user data
						if(GUILayout.Button("update/save test user data")){
							UpdateUserData(aclBasedLoggedInUser.userName, aclBasedAppIndex, aclBasedLoggedInUser.sessionId);
						}

						// test get user data
						if(GUILayout.Button("get test user data")){
							GetUserData(aclBasedLoggedInUser.userName, aclBasedAppIndex, aclBasedLoggedInUser.sessionId);
						}

						//register device token
						if(GUILayout.Button("register device token")){
							RegisterDeviceToken(aclBasedLoggedInUser.userName, aclBasedAppIndex, aclBasedLoggedInUser.sessionId);
						}

						//unregister all user devices
						if(GUILayout.Button("unregister all user devices")){
							UnRegisterAllDeviceTokens(aclBasedLoggedInUser.userName, aclBasedAppIndex, aclBasedLoggedInUser.sessionId);
						}

						//send targeted push notification
						if(GUILayout.Button("send notification to user")){
							SendPushNotification(aclBasedLoggedInUser.userName, aclBasedAppIndex, aclBasedLoggedInUser.sessionId, aclBasedLoggedInUser.userName, "sending test notification");
						}

					}else{
						// login user
						if(GUILayout.Button("login user (app42)")){
							LoginUser(GUEST_USERNAME, aclBasedAppIndex);
						}
					}

					// ======= App42 Facebook integration =======
					// We don't need login to be succesful in order to do FB and App42 integration
					// FB - start FB
					if(LANRITORPlugin.isFacebookEnabled){
						if(!FB.IsInitialized){
							if(GUILayout.Button("FB - init fb")){
								StartFB();
							}
						}else{
							// FB - login
							if(!FB.IsLoggedIn){
								if(GUILayout.Button("FB - login")){
									LoginFB(GUEST_USERNAME, aclBasedAppIndex);
								}
							}else{
								GUILayout.Label("fbid: "+FB.UserId);
								// FB - store/link fb user to app42
								if(GUILayout.Button("FB - store/link fb user to app42")){
									LinkLoggedInUserToFB(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}

								// FB - share link on fb
								if(GUILayout.Button("FB - share link on fb")){
									ShareLinkOnFB(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}

								// FB - share link on fb with thumbnail
								if(GUILayout.Button("FB - share link on fb with pic")){
									ShareLinkOnFBWithPic(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}

								// FB - update status
								if(GUILayout.Button("FB - update status")){
									UpdateFBStatus(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}

								// FB - post to wall
								if(GUILayout.Button("FB - post to wall")){
									PostToFBWall(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}

								// FB - update avatar
								if(GUILayout.Button("FB - update avatar")){
									UpdateAvatarFromFB(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}

								// FB - get avatar
								if(GUILayout.Button("FB - get avatar")){
									GetAvatar(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}

								// FB - delete avatar
								if(GUILayout.Button("FB - delete avatar")){
									DeleteAvatar(GUEST_USERNAME, aclBasedAppIndex, FB.UserId, FB.AccessToken);
								}
							}

						}
					}
					// ======= end App42 Facebook integration =======
				}
			}
			// ======= end APP42 - common functionality - requires app42 initialization =======
		}

		// ======= APP42 integration - facebook functions =======
		protected void StartFB(){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			LANRITORPluginEventHandler OnHideUnity = null;
			OnSuccess = delegate(object data) {
				Debug.Log("fb init success");
				Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
			};
			OnFail = delegate(object data){
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORFacebookPlugin.StartPlugin(OnSuccess, OnHideUnity, OnFail);
					});
				}else{
					Debug.LogError("error, already retried multiple times");
				}
			};
			OnHideUnity = delegate(object data){
				bool isGameShown = (bool)data;
				Debug.Log("Is game showing? " + isGameShown);
			};
			LANRITORFacebookPlugin.StartPlugin(OnSuccess, OnHideUnity, OnFail);
		}
		
		protected void LoginFB(string userName, int appIndex){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			LANRITORPluginEventHandler OnLoginCancelled = null;
			OnSuccess = delegate(object data) {
				LANRITORPluginEventHandler OnLinkFBUserSuccess = delegate(object dataLinkFBUser) {
					Debug.Log("finished login and app42 linking");
				};
				LANRITORPluginEventHandler OnLinkFBUserFail = delegate(object dataLinkFBUser) {
					OnFail(dataLinkFBUser);
				};

				LANRITORApp42Plugin.LinkUserToFB(userName, appIndex, FB.UserId, FB.AccessToken, OnLinkFBUserSuccess, OnLinkFBUserFail);
			};
			OnFail = delegate(object data) {
				Debug.Log("fb error occured on login: "+data.ToString());
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORFacebookPlugin.Login(OnSuccess, OnFail, OnLoginCancelled);
					});
				}else{
					Debug.LogError("error, already retried multiple times");
				}
			};
			OnLoginCancelled = delegate(object data) {
				Debug.Log("cancelled login");
				this.errorNeedRetry = true;
				retryDelegates.Enqueue(delegate(object retryData){
					LANRITORFacebookPlugin.Login(OnSuccess, OnFail, OnLoginCancelled);
				});
			};
			LANRITORFacebookPlugin.Login(OnSuccess, OnFail, OnLoginCancelled);
		}

		protected void LinkLoggedInUserToFB(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			OnSuccess = delegate(object data) {
				Debug.Log("successfully linked user: "+userName+" to fbid: "+FB.UserId);
			};
			OnFail = delegate(object data) {
				Debug.Log("failed to link user: "+userName+" to fbid: "+FB.UserId);
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.LinkUserToFB(userName, appIndex, fbid, fbAccessToken, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.LinkUserToFB(userName, appIndex, fbid, fbAccessToken, OnSuccess, OnFail);
		}

		protected void ShareLinkOnFB(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully shared fb link");
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to share fb link: "+data.ToString());
				if(retries-- > 0){
					// token could be possibly expired
					if(data is App42BadParameterException){
						App42BadParameterException ex = (App42BadParameterException)data;
						if(ex.GetAppErrorCode() == 3805){
							LANRITORPluginEventHandler OnRefreshAccessTokenSuccess = null;
							LANRITORPluginEventHandler OnRefreshAccessTokenFail = null;
							OnRefreshAccessTokenSuccess = delegate(object dataRefreshAccessToken) {
								LANRITORApp42Plugin.ShareLinkOnFB(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, OnSuccess, OnFail);
							};
							OnRefreshAccessTokenFail = delegate(object dataRefreshAccessToken) {
								this.errorNeedRetry = true;
								retryDelegates.Enqueue(delegate(object retryData){
									LANRITORApp42Plugin.ShareLinkOnFB(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, OnSuccess, OnFail);
								});
							};
							RefreshExpiredAccessToken(userName, appIndex, fbid, fbAccessToken, OnRefreshAccessTokenSuccess, OnRefreshAccessTokenFail);
							return;
						}
					}

					// was not token expired exception
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.ShareLinkOnFB(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.ShareLinkOnFB(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, OnSuccess, OnFail);
		}

		protected void ShareLinkOnFBWithPic(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully shared fb link with pic");
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to share fb link with pic: "+data.ToString());
				if(retries-- > 0){
					// token could be possibly expired
					if(data is App42BadParameterException){
						App42BadParameterException ex = (App42BadParameterException)data;
						if(ex.GetAppErrorCode() == 3805){
							LANRITORPluginEventHandler OnRefreshAccessTokenSuccess = null;
							LANRITORPluginEventHandler OnRefreshAccessTokenFail = null;
							OnRefreshAccessTokenSuccess = delegate(object dataRefreshAccessToken) {
								LANRITORApp42Plugin.ShareLinkOnFBWithThumbnail(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, fbLinkPostPicUrl, fbLinkPostFileName, fbLinkPostDescription, OnSuccess, OnFail);
							};
							OnRefreshAccessTokenFail = delegate(object dataRefreshAccessToken) {
								this.errorNeedRetry = true;
								retryDelegates.Enqueue(delegate(object retryData){
									LANRITORApp42Plugin.ShareLinkOnFBWithThumbnail(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, fbLinkPostPicUrl, fbLinkPostFileName, fbLinkPostDescription, OnSuccess, OnFail);
								});
							};
							RefreshExpiredAccessToken(userName, appIndex, fbid, fbAccessToken, OnRefreshAccessTokenSuccess, OnRefreshAccessTokenFail);
							return;
						}
					}

					// was not token expired exception
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.ShareLinkOnFBWithThumbnail(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, fbLinkPostPicUrl, fbLinkPostFileName, fbLinkPostDescription, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.ShareLinkOnFBWithThumbnail(userName, appIndex, fbAccessToken, fbLinkPostLink, fbLinkPostMessage, fbLinkPostPicUrl, fbLinkPostFileName, fbLinkPostDescription, OnSuccess, OnFail);
		}

		protected void UpdateFBStatus(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully updated fb status");
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to update fb status: "+data.ToString());
				if(retries-- > 0){
					// token could be possibly expired
					if(data is App42BadParameterException){
						App42BadParameterException ex = (App42BadParameterException)data;
						if(ex.GetAppErrorCode() == 3805){
							LANRITORPluginEventHandler OnRefreshAccessTokenSuccess = null;
							LANRITORPluginEventHandler OnRefreshAccessTokenFail = null;
							OnRefreshAccessTokenSuccess = delegate(object dataRefreshAccessToken) {
								LANRITORApp42Plugin.UpdateFBStatus(userName, appIndex, fbid, fbAccessToken, fbUpdateStatusStr, OnSuccess, OnFail);
							};
							OnRefreshAccessTokenFail = delegate(object dataRefreshAccessToken) {
								this.errorNeedRetry = true;
								retryDelegates.Enqueue(delegate(object retryData){
									LANRITORApp42Plugin.UpdateFBStatus(userName, appIndex, fbid, fbAccessToken, fbUpdateStatusStr, OnSuccess, OnFail);
								});
							};
							RefreshExpiredAccessToken(userName, appIndex, fbid, fbAccessToken, OnRefreshAccessTokenSuccess, OnRefreshAccessTokenFail);
							return;
						}
					}

					// was not token expired exception
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.UpdateFBStatus(userName, appIndex, fbid, fbAccessToken, fbUpdateStatusStr, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.UpdateFBStatus(userName, appIndex, fbid, fbAccessToken, fbUpdateStatusStr, OnSuccess, OnFail);
		}

		protected void PostToFBWall(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully posted to fb wall");
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to post to fb wall: "+data.ToString());
				if(retries-- > 0){
					// token could be possibly expired
					if(data is App42BadParameterException){
						App42BadParameterException ex = (App42BadParameterException)data;
						if(ex.GetAppErrorCode() == 3805){
							LANRITORPluginEventHandler OnRefreshAccessTokenSuccess = null;
							LANRITORPluginEventHandler OnRefreshAccessTokenFail = null;
							OnRefreshAccessTokenSuccess = delegate(object dataRefreshAccessToken) {
								LANRITORApp42Plugin.PostToWall(userName, appIndex, fbAccessToken, fbPostToWallLocalFileName, fbPostToWallLocalFilePath, fbLinkPostMessage, OnSuccess, OnFail);
							};
							OnRefreshAccessTokenFail = delegate(object dataRefreshAccessToken) {
								this.errorNeedRetry = true;
								retryDelegates.Enqueue(delegate(object retryData){
									LANRITORApp42Plugin.PostToWall(userName, appIndex, fbAccessToken, fbPostToWallLocalFileName, fbPostToWallLocalFilePath, fbLinkPostMessage, OnSuccess, OnFail);
								});
							};
							RefreshExpiredAccessToken(userName, appIndex, fbid, fbAccessToken, OnRefreshAccessTokenSuccess, OnRefreshAccessTokenFail);
							return;
						}
					}

					// was not token expired exception
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.PostToWall(userName, appIndex, fbAccessToken, fbPostToWallLocalFileName, fbPostToWallLocalFilePath, fbLinkPostMessage, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.PostToWall(userName, appIndex, fbAccessToken, fbPostToWallLocalFileName, fbPostToWallLocalFilePath, fbLinkPostMessage, OnSuccess, OnFail);
		}

		protected void UpdateAvatarFromFB(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully updated avatar");
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to update avatar: "+data.ToString());
				if(retries-- > 0){
					// token could be possibly expired
					if(data is App42BadParameterException){
						App42BadParameterException ex = (App42BadParameterException)data;
						if(ex.GetAppErrorCode() == 3805){
							LANRITORPluginEventHandler OnRefreshAccessTokenSuccess = null;
							LANRITORPluginEventHandler OnRefreshAccessTokenFail = null;
							OnRefreshAccessTokenSuccess = delegate(object dataRefreshAccessToken) {
								LANRITORApp42Plugin.UpdateAvatarFromFB(userName, appIndex, fbid, fbAccessToken, avatarName, avatarDescription, OnSuccess, OnFail);
							};
							OnRefreshAccessTokenFail = delegate(object dataRefreshAccessToken) {
								this.errorNeedRetry = true;
								retryDelegates.Enqueue(delegate(object retryData){
									LANRITORApp42Plugin.UpdateAvatarFromFB(userName, appIndex, fbid, fbAccessToken, avatarName, avatarDescription, OnSuccess, OnFail);
								});
							};
							RefreshExpiredAccessToken(userName, appIndex, fbid, fbAccessToken, OnRefreshAccessTokenSuccess, OnRefreshAccessTokenFail);
							return;
						}
					}

					// was not token expired exception
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.UpdateAvatarFromFB(userName, appIndex, fbid, fbAccessToken, avatarName, avatarDescription, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.UpdateAvatarFromFB(userName, appIndex, fbid, fbAccessToken, avatarName, avatarDescription, OnSuccess, OnFail);
		}

		protected void GetAvatar(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully got avatar: "+data);
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to get avatar: "+data.ToString());
				if(retries-- > 0){
					// token could be possibly expired
					if(data is App42BadParameterException){
						App42BadParameterException ex = (App42BadParameterException)data;
						if(ex.GetAppErrorCode() == 3805){
							LANRITORPluginEventHandler OnRefreshAccessTokenSuccess = null;
							LANRITORPluginEventHandler OnRefreshAccessTokenFail = null;
							OnRefreshAccessTokenSuccess = delegate(object dataRefreshAccessToken) {
								LANRITORApp42Plugin.GetAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
							};
							OnRefreshAccessTokenFail = delegate(object dataRefreshAccessToken) {
								this.errorNeedRetry = true;
								retryDelegates.Enqueue(delegate(object retryData){
									LANRITORApp42Plugin.GetAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
								});
							};
							RefreshExpiredAccessToken(userName, appIndex, fbid, fbAccessToken, OnRefreshAccessTokenSuccess, OnRefreshAccessTokenFail);
							return;
						}
					}

					// was not token expired exception
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.GetAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.GetAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
		}

		protected void DeleteAvatar(string userName, int appIndex, string fbid, string fbAccessToken){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully deleted avatar: "+data);
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to delete avatar: "+data.ToString());
				if(retries-- > 0){
					// token could be possibly expired
					if(data is App42BadParameterException){
						App42BadParameterException ex = (App42BadParameterException)data;
						if(ex.GetAppErrorCode() == 3805){
							LANRITORPluginEventHandler OnRefreshAccessTokenSuccess = null;
							LANRITORPluginEventHandler OnRefreshAccessTokenFail = null;
							OnRefreshAccessTokenSuccess = delegate(object dataRefreshAccessToken) {
								LANRITORApp42Plugin.DeleteAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
							};
							OnRefreshAccessTokenFail = delegate(object dataRefreshAccessToken) {
								this.errorNeedRetry = true;
								retryDelegates.Enqueue(delegate(object retryData){
									LANRITORApp42Plugin.DeleteAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
								});
							};
							RefreshExpiredAccessToken(userName, appIndex, fbid, fbAccessToken, OnRefreshAccessTokenSuccess, OnRefreshAccessTokenFail);
							return;
						}
					}

					// was not token expired exception
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.DeleteAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.DeleteAvatar(userName, appIndex, fbid, fbAccessToken, avatarName, OnSuccess, OnFail);
		}

		protected void RefreshExpiredAccessToken(string userName, int appIndex, string fbid, string fbAccessToken, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail){
			LANRITORPluginEventHandler OnLoginSuccess = null;
			LANRITORPluginEventHandler OnLoginFail = null;
			LANRITORPluginEventHandler OnLoginCancelled = null;
			OnLoginSuccess = delegate(object dataLogin) {
				LANRITORPluginEventHandler OnLinkFBUserSuccess = delegate(object dataLinkFBUser) {
					Debug.Log("finished refreshing access token on app42");
					OnSuccess(null);
				};
				LANRITORPluginEventHandler OnLinkFBUserFail = delegate(object dataLinkFBUser) {
					OnFail(null);
				};

				LANRITORApp42Plugin.LinkUserToFB(userName, appIndex, fbid, fbAccessToken, OnLinkFBUserSuccess, OnLinkFBUserFail);
			};
			OnLoginFail = delegate(object dataLogin) {
				Debug.Log("fb error occured on login: "+dataLogin.ToString());
				OnFail(null);
			};
			OnLoginCancelled = delegate(object dataLogin) {
				OnFail(null);
			};
			LANRITORFacebookPlugin.Login(OnLoginSuccess, OnLoginFail, OnLoginCancelled);
		}
		// ======= end APP42 integration - facebook functions =======

		protected void InitializeApp42(string userName, int appIndex){
			LANRITORPluginEventHandler OnInitializeApp42Success = delegate(object data) {
				Debug.Log("successfully created app42 serviceApiDictionaryKey: "+(string)data);
			};
			LANRITORPluginEventHandler OnInitializeApp42Fail = delegate(object data) {
				Debug.Log("failed to create app42 serviceApiDictionaryKey");
			};
			LANRITORApp42Plugin.StartPlugin(userName, appIndex, OnInitializeApp42Success, OnInitializeApp42Fail);
		}

		protected void InitializeAppBackend(string userName, int appIndex){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully initialized app backend");
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to initialize app backend");
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.InitializeAppBackend(userName, appIndex, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.InitializeAppBackend(userName, appIndex, OnSuccess, OnFail);
		}

		protected void CheckClientVersion(string userName, int appIndex){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					bool retVal = (bool)data;
					if(retVal){
						Debug.Log("client versions match");
					}else{
						Debug.Log("client versions do not match");
					}
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to check client versions");
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.CheckClientVersion(userName, appIndex, testClientVersion, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.CheckClientVersion(userName, appIndex, testClientVersion, OnSuccess, OnFail);
		}

		protected void CreateUser(string userName, int appIndex){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			OnSuccess = delegate(object data) {
				Debug.Log("successfully created new user");
				if(LANRITORApp42PluginConfig.isACLApp[appIndex]){
					aclLoggedInUser = (User)data;
				}else{
					nonAclLoggedInUser = (User)data;
				}
			};
			OnFail = delegate(object data) {
				Debug.Log("failed to create new user");
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.CreateUser(userName, appIndex, newUserName, newUserPassword, newUserEmail, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.CreateUser(userName, appIndex, newUserName, newUserPassword, newUserEmail, OnSuccess, OnFail);
		}
		
		protected void LoginUser(string userName, int appIndex){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			OnSuccess = delegate(object data) {
				Debug.Log("successfully logged in user "+((User)data).userName);
				Debug.Log("session id: "+((User)data).sessionId);
				if(LANRITORApp42PluginConfig.isACLApp[appIndex]){
					aclLoggedInUser = (User)data;
				}else{
					nonAclLoggedInUser = (User)data;
				}
			};
			OnFail = delegate(object data) {
				Debug.Log("failed to log in user");
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.LoginUser(userName, appIndex, loginUserName, loginUserPassword, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.LoginUser(userName, appIndex, loginUserName, loginUserPassword, OnSuccess, OnFail);
		}
		
		protected void LogoutUser(string userName, int appIndex, string logoutSessionIdStr){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			OnSuccess = delegate(object data) {
				Debug.Log("successfully logged out user "+userName);
				if(LANRITORApp42PluginConfig.isACLApp[appIndex]){
					aclLoggedInUser = null;
				}else{
					nonAclLoggedInUser = null;
				}
			};
			OnFail = delegate(object data) {
				Debug.Log("failed to log out user "+userName);
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.LogoutUser(userName, appIndex, logoutSessionIdStr, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.LogoutUser(userName, appIndex, logoutSessionIdStr, OnSuccess, OnFail);
		}

		protected void UpdateUserData(string userName, int appIndex, string sessionId){
			int retries = 3;
			DummyStorageData dsd = new DummyStorageData();
			dsd.dataKey = dummyDataKey;
			dsd.dataValue = dummyDataValue;
			string jsonString = JsonWriter.Serialize(dsd);

			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			OnSuccess = delegate(object data) {
				Debug.Log("successfully saved data for user "+userName);
			};
			OnFail = delegate(object data) {
				Debug.Log("failed to save data for user "+userName+": "+data);
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.UpdateOrInsertUserDataByKeyValue(userName, appIndex, sessionId, TEST_COLLECTION, DATA_KEY, dsd.dataKey, jsonString, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.UpdateOrInsertUserDataByKeyValue(userName, appIndex, sessionId, TEST_COLLECTION, DATA_KEY, dsd.dataKey, jsonString, OnSuccess, OnFail);
		}
		protected void GetUserData(string userName, int appIndex, string sessionId){
			int retries = 3;
			string dataKeyName = dummyDataKey;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			OnSuccess = delegate(object data) {
				if(data is Storage){
					Storage storage = (Storage)data;
					string storageJSON = storage.GetJsonDocList()[0].GetJsonDoc();
					DummyStorageData readData = JsonReader.Deserialize<DummyStorageData>(storageJSON);
					Debug.Log("data retrieved: "+readData.ToString());
				}
				Debug.Log("successfully got data for user "+userName);
			};
			OnFail = delegate(object data) {
				Debug.Log("failed to get data for user "+userName+": "+data);
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.FindUserDataByKeyValue(userName, appIndex, sessionId, TEST_COLLECTION, DATA_KEY, dataKeyName, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.FindUserDataByKeyValue(userName, appIndex, sessionId, TEST_COLLECTION, DATA_KEY, dataKeyName, OnSuccess, OnFail);
		}

		protected void GetFile(string userName, int appIndex){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			OnSuccess = delegate(object data) {
				Debug.Log("successfully got file "+fileNameToGet+" url by version: "+fileNameToGetVersion);
				Debug.Log("url: "+data.ToString());
			};
			OnFail = delegate(object data) {
				Debug.Log("failed to get file "+fileNameToGet+" url: "+data);
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.GetFileUrlByVersion(userName, appIndex, fileNameToGet, fileNameToGetVersion, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.GetFileUrlByVersion(userName, appIndex, fileNameToGet, fileNameToGetVersion, OnSuccess, OnFail);
		}

		// push notification functions
		protected void RegisterDeviceToken(string userName, int appIndex, string sessionId){
			int retries = 3;
			// default is WP7
			string deviceType = DeviceType.WP7;
			#if UNITY_ANDROID
			deviceType = DeviceType.ANDROID;
			#endif
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully registered device");
					if(data != null){
						Debug.Log("device token data: "+data.ToString());
					}
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to register device");
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.RegisterDeviceToken(userName, appIndex, sessionId, deviceType, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.RegisterDeviceToken(userName, appIndex, sessionId, deviceType, OnSuccess, OnFail);
		}

		protected void SendPushNotification(string userName, int appIndex, string sessionId, string targetUserName, string message){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully sent push notification");
					Debug.Log("push notification data: "+data.ToString());
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to send push notification");
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.SendPushNotification(userName, appIndex, sessionId, targetUserName, message, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.SendPushNotification(userName, appIndex, sessionId, targetUserName, message, OnSuccess, OnFail);
		}	

		protected void UnRegisterAllDeviceTokens(string userName, int appIndex, string sessionId){
			int retries = 3;
			LANRITORPluginEventHandler OnSuccess = null;
			LANRITORPluginEventHandler OnFail = null;
			if(OnSuccess == null){
				OnSuccess = delegate(object data) {
					Debug.Log("successfully unregistered all devices");
					if(data != null){
						Debug.Log("device token data: "+data.ToString());
					}
				};
			}
			OnFail = delegate(object data) {
				Debug.Log("failed to unregister devices");
				if(retries-- > 0){
					this.errorNeedRetry = true;
					retryDelegates.Enqueue(delegate(object retryData){
						LANRITORApp42Plugin.UnRegisterAllDeviceTokens(userName, appIndex, sessionId, OnSuccess, OnFail);
					});
				}else{
					Debug.LogError("ERROR, retried multiple times already");
				}
			};
			LANRITORApp42Plugin.UnRegisterAllDeviceTokens(userName, appIndex, sessionId, OnSuccess, OnFail);
		}
		
		protected void Update(){
		}
	}
}
