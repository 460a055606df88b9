/*
 * Lists the six monster kinds by shooting style or name.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public enum MONSTER_TYPE
    {

        ROAMING_SHOOT,STEADY_SHOOT,SPREAD_SHOOT,LASER_SHOOT,RICHARD,CACTUS

    };

}
