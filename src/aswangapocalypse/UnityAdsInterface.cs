// Rewarded video through Unity Ads, on the scene object "UnityAd": videoReady, ShowAdvertisement, and
// onDoneWatchingVideo only when a video was watched to its end.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace aswangapocalypse
{
	public class UnityAdsInterface : MonoBehaviour
	{
		/// <summary>Raised only when a video was watched to its end.</summary>
		public event Action onDoneWatchingVideo;

		private const string GAME_ID = "YOUR_UNITY_ADS_GAME_ID";
		private const string REWARDED_ZONE_ID = "rewardedVideo";

		public bool videoReady
		{
			get { return Advertisement.IsReady(); }
		}

		void Awake()
		{
			Advertisement.Initialize(GAME_ID);
		}

		public void ShowAdvertisement()
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = OnShowResult;
			Advertisement.Show(REWARDED_ZONE_ID, options);
		}

		private void OnShowResult(ShowResult result)
		{
			if (result == ShowResult.Finished && onDoneWatchingVideo != null)
			{
				onDoneWatchingVideo();
			}
		}
	}
}
