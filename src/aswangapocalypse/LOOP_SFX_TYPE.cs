/*
 * Names the two looping sound effect kinds, SLOW and SUPER.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public enum LOOP_SFX_TYPE
    {

        SLOW,SUPER

    };
}
