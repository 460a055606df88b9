using UnityEngine;

namespace aswangapocalypse
{
    public enum SFX_TYPE
    {

        /// <summary>
        /// The declaration order is the index into AudioPlayerView.clips.
        /// </summary>
        SHOOT,LASER,HIT_ENEMY,HIT_PLAYER,EXPLODE,DIE,GET_COIN,GET_HP_UP,GET_BOMB_UP,MISSION_COMPLETE

    };
}
