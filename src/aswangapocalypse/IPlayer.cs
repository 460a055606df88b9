/*
 * Declares the player contract: coin-change and death events, life, coin and mode state held in
 * anti-cheat obscured types, and calls to add, set, read and save coins and life.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace aswangapocalypse
{
    public delegate void OnPlayerEvent();

    public interface IPlayer
    {

        event OnPlayerEvent onIncreaseCoins;
        event OnPlayerEvent onDie;

        ObscuredInt life { get; set; }
        ObscuredInt coins { get; set;}
        ObscuredBool isVulnerable { get; set; }
        ObscuredBool isDead { get; set; }
        /// <summary>
        /// God and super modes are ObscuredInt, unlike the ObscuredBool flags.
        /// </summary>
        ObscuredInt isGodMode { get; set; }
        ObscuredInt isSuperMode { get; set; }
        ObscuredBool isPowerUpAvailable { get; set; }


        void AddCoins(int x);
        void SetCoins(int x);

        ObscuredInt GetCoins();
        ObscuredInt GetInventoryCoinCount();

        void SaveInventoryCoins();

        void AddLife(int x);
        ObscuredInt GetLife();
        void InitValues();

    }
}
