// Stand-in for the Chartboost SDK sample's ChartboostExample component (plain): interstitial ads
// are only written to the log.
using UnityEngine;

public class ChartboostExample : MonoBehaviour
{
	public void CacheInterstitial()
	{
		Debug.Log("Chartboost: cache interstitial");
	}

	public void ShowInterstitial()
	{
		Debug.Log("Chartboost: show interstitial");
	}
}
