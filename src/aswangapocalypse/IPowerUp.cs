/*
 * Declares one parameterless call for using a power-up.
 */
using UnityEngine;


namespace aswangapocalypse
{
    public interface IPowerUp
    {
        void UsePowerUp();
    }
}
