/*
 * Turns game actions into GameAnalytics events. Each listed GAME_EVENTS value maps to a design
 * event, a coin resource event, both, or a business event; unlisted actions produce only the log
 * line. QA builds, flagged by BitCoinManager.Instance.isqabuild, skip reporting entirely.
 */
using UnityEngine;
using GameAnalyticsSDK;

namespace aswangapocalypse
{
	public class GameEventMetricsManager : IGameEventMetricsManager 
	{
		public GameEventMetricsManager()
		{
		}

		public void RegisterActionByUser(GAME_EVENTS action, string mainSubject, float amount, string extraData = "")
		{
			// Checked first, so QA sessions neither log nor reach analytics.
			if (  BitCoinManager.Instance.isqabuild   )
				return;
			

			Debug.Log ("GAME ANALYTICS. Registering event: " + action.ToString() + ":" + mainSubject + " " + amount + " " + extraData );
			switch( action)
			{
			case GAME_EVENTS.BULLET_TYPE:
				// Design event ids are colon-joined parts; for example, BULLET_TYPE with
				// mainSubject LASER gives BULLET_TYPE:LASER.
				GameAnalytics.NewDesignEvent ( action.ToString() + ":" + mainSubject );  
				break;
			case GAME_EVENTS.TOTAL_COINS_PER_ROUND:
				// A source flow adds to the tracked Coins resource and a sink flow removes from
				// it; amount is the quantity.
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", amount, "Earned InGame","Earned InGame"  );
				break;
			case GAME_EVENTS.USE_SUPER_POWERUP_PER_ROUND:
				GameAnalytics.NewDesignEvent ( action.ToString());
				break;
			case GAME_EVENTS.SPECIFIC_POWERUP_PER_ROUND:
				// Here amount is attached as the design event's value.
				GameAnalytics.NewDesignEvent ( action.ToString() + ":" + mainSubject, amount );
				break;
			case GAME_EVENTS.PURCHASED_COINS:
				// The business amount is the fixed value 100; the coin count appears only in the
				// item text, so an amount of 500 gives "500 Coins".
				GameAnalytics.NewBusinessEvent ("USD", 100, action.ToString(), amount + " Coins", "Shop" );
				break;
			case GAME_EVENTS.USE_COIN_TO_CONTINUE:
				GameAnalytics.NewDesignEvent ( action.ToString()); 
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, "Coins", amount, "Use Coin To Continue", "Use Coin To Continue" );
					break;
			case GAME_EVENTS.WATCH_AD_TO_CONTINUE:
				GameAnalytics.NewDesignEvent ( action.ToString()); 
				break;
			case GAME_EVENTS.WATCH_AD_FOR_COINS:
				GameAnalytics.NewDesignEvent ( action.ToString(), amount ); 
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", amount, "Watched Ad","Watched Ad"  );
				break;
			case GAME_EVENTS.PURCHASE_WARDROBE:
				// Uses extraData rather than mainSubject for both the design id suffix and the
				// resource item id.
				GameAnalytics.NewDesignEvent ( action.ToString() + ":" + extraData ); 
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, "Coins", amount, "Wardrobe", extraData );
				break;
			case GAME_EVENTS.INITIAL_CONTROLS:
				GameAnalytics.NewDesignEvent ( action.ToString() + ":" + mainSubject ); 
				break;
			case GAME_EVENTS.CHANGED_CONTROLS:
				GameAnalytics.NewDesignEvent ( action.ToString()  + ":" + mainSubject); 
				break;
			case GAME_EVENTS.PLAYED_ONCE:
				GameAnalytics.NewDesignEvent ( action.ToString()); 
				break;
			// The account creation and account linking cases credit a fixed 100 coins and ignore
			// amount.
			case GAME_EVENTS.CREATE_NON_FB_ACCOUNT:
				GameAnalytics.NewDesignEvent ( action.ToString() ); 
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", 100, "Account Creation", "Account Creation" );
				break;
			case GAME_EVENTS.CREATE_FB_ACCOUNT:
				GameAnalytics.NewDesignEvent ( action.ToString() );
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", 100, "Link With Facebook", "Link With Facebook" );
				break;
			case GAME_EVENTS.CLICKED_PAYLANCE:
				GameAnalytics.NewDesignEvent ( action.ToString() ); 
				break;
			case GAME_EVENTS.CONNECTED_FB:
				GameAnalytics.NewDesignEvent ( action.ToString() );
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", 100, "Link With Facebook", "Link With Facebook" );
				break;
			case GAME_EVENTS.DAILY_LOGIN:
				// Daily login credits a fixed 100 coins and sends no design event.
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", 100, "Daily Login","Daily Login"  );
				break;
				case GAME_EVENTS.SHARE_ACHIEVEMENT:
				// Sharing or claiming an achievement reports only a coin source, using the amount
				// passed in.
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", amount, "Share Achievement", "Share Achievement" );
				break;
			case GAME_EVENTS.CLAIM_ACHIEVEMENT:
				GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coins", amount, "Claim Achievement","Claim Achievement"  );
				break;
				
			}

		
		}
	

	}
}
