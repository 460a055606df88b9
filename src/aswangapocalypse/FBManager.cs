// Facebook for the game, on the Facebook SDK (FB): start, log in and out, the player's name and picture, invites, and
// the leaderboard rows' pictures (Unity WWW against the Graph picture URL). The account link itself is BitCoinManager's.
using System;
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

namespace aswangapocalypse
{
	public class FBManager : MonoBehaviour
	{
		public static FBManager Instance;

		public static int profileWidth = 128;
		public static int profileHeight = 128;

		public static event Action OnCancelFBLogin;
		/// <summary>Facebook is started: the loading can end.</summary>
		public static event Action OnMaintenanceFalse;
		public static event Action OnInviteFriendsSuccess;
		public static event Action OnInviteFriendsFailed;
		public static event Action OnSuccessGettingAllProfilePicture;

		/// <summary>The Facebook full name; empty, never null, when not known.</summary>
		public string fbname = string.Empty;
		/// <summary>Whether the last login came from the game's score form.</summary>
		public bool isGetInfoFromIngame;
		public Texture2D profilePicDL;
		/// <summary>By leaderboard row; null until that row's picture is downloaded.</summary>
		public Texture2D[] profilePicLeaderBoard = new Texture2D[0];
		/// <summary>By leaderboard row, filled by the leaderboard view; at least as long as the board.</summary>
		public Texture2D[] chachedProfilePicLeaderBoard = new Texture2D[0];

		private const string INVITE_MESSAGE = "Come and play with me!";
		private const string INVITE_TITLE = "Invite friends";

		void Awake()
		{
			if (Instance != null)
			{
				Destroy(gameObject);
				return;
			}
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public bool IsFBInitialized()
		{
			return FB.IsInitialized;
		}

		public bool IsFBLoggedIn()
		{
			return FB.IsLoggedIn;
		}

		/// <summary>Starts Facebook; when it is already logged in, the name and picture are fetched.</summary>
		public void StartFB()
		{
			FB.Init(delegate {
				if (FB.IsLoggedIn)
				{
					GetPlayerInfo(false);
				}
				BitCoinManager.Raise(OnMaintenanceFalse);
			});
		}

		/// <summary>Logs in, fetches the name and picture and links the account (BitCoinManager); cancelled or failed: OnCancelFBLogin.</summary>
		public void LogInFB(bool fromIngame)
		{
			isGetInfoFromIngame = fromIngame;
			if (FB.IsInitialized)
			{
				Login();
			}
			else
			{
				FB.Init(Login);
			}
		}

		public void Logout()
		{
			FB.Logout();
			fbname = string.Empty;
			profilePicDL = null;
		}

		/// <summary>Sends invites; the number of friends invited is added to the "invitefriends" count.</summary>
		public void InviteFriends()
		{
			FB.AppRequest(INVITE_MESSAGE, null, INVITE_TITLE, delegate(FBResult result) {
				if (result.Error != null)
				{
					BitCoinManager.Raise(OnInviteFriendsFailed);
					return;
				}
				FBRequestAnswer answer = JsonReader.Deserialize<FBRequestAnswer>(result.Text);
				if (answer.to == null || answer.to.Length == 0)
				{
					// cancelled in the friend picker
					return;
				}
				ObscuredPrefs.SetInt("invitefriends", ObscuredPrefs.GetInt("invitefriends") + answer.to.Length);
				BitCoinManager.Raise(OnInviteFriendsSuccess);
			});
		}

		/// <summary>New picture arrays for these rows, then the pictures of the rows with a Facebook id.</summary>
		internal void LoadLeaderBoardPictures(LeaderBoardEntry[] rows)
		{
			profilePicLeaderBoard = new Texture2D[rows.Length];
			if (chachedProfilePicLeaderBoard.Length < rows.Length)
			{
				Array.Resize(ref chachedProfilePicLeaderBoard, rows.Length);
			}
			StartCoroutine(DownloadLeaderBoardPictures(rows, profilePicLeaderBoard));
		}

		private void Login()
		{
			FB.Login(LANRITORFacebookPluginConfig.STANDARD_PERMISSIONS_SCOPE, delegate(FBResult result) {
				if (result.Error != null || !FB.IsLoggedIn)
				{
					BitCoinManager.Raise(OnCancelFBLogin);
					return;
				}
				GetPlayerInfo(true);
			});
		}

		private void GetPlayerInfo(bool linkAccount)
		{
			FB.API("/me", HttpMethod.GET, delegate(FBResult result) {
				if (result.Error != null)
				{
					Debug.Log("facebook profile not loaded: " + result.Error);
					if (linkAccount)
					{
						BitCoinManager.Raise(OnCancelFBLogin);
					}
					return;
				}
				FBUser me = JsonReader.Deserialize<FBUser>(result.Text);
				fbname = string.Empty;
				if (me.name != null)
				{
					fbname = me.name;
				}
				StartCoroutine(DownloadProfilePicture(me.id));
				if (linkAccount)
				{
					BitCoinManager.Instance.OnFacebookLoggedIn(me.id, fbname, me.email, isGetInfoFromIngame);
				}
			});
		}

		private IEnumerator DownloadProfilePicture(string fbid)
		{
			WWW www = new WWW(PictureUrl(fbid));
			yield return www;
			profilePicDL = www.error == null ? www.texture : null;
		}

		private IEnumerator DownloadLeaderBoardPictures(LeaderBoardEntry[] rows, Texture2D[] pictures)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				if (string.IsNullOrEmpty(rows[i].FBId))
				{
					continue;
				}
				WWW www = new WWW(PictureUrl(rows[i].FBId));
				yield return www;
				if (www.error == null)
				{
					pictures[i] = www.texture;
				}
			}
			BitCoinManager.Raise(OnSuccessGettingAllProfilePicture);
		}

		private static string PictureUrl(string fbid)
		{
			return "https://graph.facebook.com/" + fbid + "/picture?width=" + profileWidth + "&height=" + profileHeight;
		}

		private class FBUser
		{
			public string id;
			public string name;
			public string email;
		}

		private class FBRequestAnswer
		{
			public string[] to;
		}
	}
}
