/*
 * Defines sprite animation directions with explicit values 0 to 3, and cactus directions.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public enum ANIMATION_SPRITE_STATE
    {
        LEFT = 0, RIGHT = 1, UP = 2, DOWN = 3
    };

    public enum CACTUS_DIRECTION
    {
        LEFT,RIGHT,UP,DOWN
    };

}
