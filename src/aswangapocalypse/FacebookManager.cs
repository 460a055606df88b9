// Facebook posts of the game (FB.Feed): the best score, a bought suit and an achievement; a posted achievement raises
// OnSuccessAchievementPost.
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

namespace aswangapocalypse
{
	public class FacebookManager : MonoBehaviour
	{
		public static FacebookManager Instance;

		/// <summary>Raised only after an achievement post succeeded.</summary>
		public static event Action OnSuccessAchievementPost;

		private const string GAME_LINK = "https://play.google.com/store/apps/details?id=com.example.game";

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

		/// <summary>Makes sure Facebook is started before a post.</summary>
		public void InitializeFBManager()
		{
			if (!FB.IsInitialized)
			{
				FB.Init(delegate { });
			}
		}

		/// <summary>Posts the best score.</summary>
		public void CallFeed()
		{
			FB.Feed(link: GAME_LINK, linkName: "My best score is " + ObscuredPrefs.GetFloat("bestScore") + "!", linkDescription: "Can you beat it?", callback: LogPost);
		}

		public void CallFeedWardrobe(string itemName, string imageUrl)
		{
			FB.Feed(link: GAME_LINK, linkName: "I got the " + itemName + "!", picture: imageUrl, callback: LogPost);
		}

		public void CallFeedAchievement(string achievementName, string imageUrl)
		{
			FB.Feed(link: GAME_LINK, linkName: "I completed " + achievementName + "!", picture: imageUrl, callback: delegate(FBResult result) {
				LogPost(result);
				if (IsPosted(result) && OnSuccessAchievementPost != null)
				{
					OnSuccessAchievementPost();
				}
			});
		}

		private static void LogPost(FBResult result)
		{
			string answer = result.Error;
			if (answer == null)
			{
				answer = result.Text;
			}
			Debug.Log(IsPosted(result) ? "facebook post: " + result.Text : "facebook post not made: " + answer);
		}

		// A post has an id; an error or a cancelled dialog has none.
		private static bool IsPosted(FBResult result)
		{
			return result.Error == null && !string.IsNullOrEmpty(JsonReader.Deserialize<FBPost>(result.Text).id);
		}

		private class FBPost
		{
			public string id;
		}
	}
}
