/*
 * Lists the player actions that can be recorded as metrics and declares one call that records an
 * action with a subject string, an optional amount and optional extra text.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public enum GAME_EVENTS {

        DEATH_BY_TYPE , EQUIPPED , PURCHASED_COINS , ACHIEVEMENT_DONE , TWITTER_POST , USE_COIN_TO_CONTINUE , USE_SUPER_POWERUP_PER_ROUND , 
        BULLET_TYPE , TOTAL_COINS_PER_ROUND , SPECIFIC_POWERUP_PER_ROUND , WATCH_AD_TO_CONTINUE , WATCH_AD_FOR_COINS , PURCHASE_WARDROBE
        , INITIAL_CONTROLS , CHANGED_CONTROLS , LOGIN_CANCEL , PLAYED_ONCE  , CREATE_NON_FB_ACCOUNT ,
        CREATE_FB_ACCOUNT , CLICKED_PAYLANCE , CONNECTED_FB , DAILY_LOGIN , SHARE_ACHIEVEMENT , CLAIM_ACHIEVEMENT

    };

    public interface IGameEventMetricsManager
    {
        /// <summary>
        /// Callers may pass only the action and the subject.
        /// </summary>
        void RegisterActionByUser(GAME_EVENTS action, string mainSubject, float amount = 0f, string extraData = "");
    }
}
