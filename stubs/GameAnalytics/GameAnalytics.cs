// Stand-in for the GameAnalytics SDK's GameAnalytics class (plain): each event is written to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
	/// <summary>
	/// Events only reach the Unity log, unlike the SDK, which sends them to GameAnalytics' servers.
	/// </summary>
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName)
		{
			Debug.Log("GameAnalytics design event: " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Debug.Log("GameAnalytics design event: " + eventName + " value " + eventValue);
		}

		public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			Debug.Log("GameAnalytics resource event: " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
		}

		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			Debug.Log("GameAnalytics business event: " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
		}
	}
}
