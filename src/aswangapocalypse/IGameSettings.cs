/*
 * Declares the settings contract: audio, gyro and joystick toggles held as ints, coin and bitcoin
 * balances, a wallet string and price strings, with get, set and add calls around these values
 * plus an InitValues call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse
{
    public enum AchievementIconType
    {
        COIN_ACHIEVEMENT,
        MONSTER_ACHIEVEMENT,
        POWERUP_ACHIEVEMENT
    }

    public delegate void OnSettingsEvent();

    public interface IGameSettings
    {
     
        /// <summary>
        /// The toggles are ints, not bools, and the contract fixes no values for on and off.
        /// </summary>
        int isSFXOn { get; set; }

        int isBGMOn { get; set; }

        int isGyroOn { get; set; }
        int isJoystickOn { get; set; }
        int inventoryCoins { get; set; }
        int inventoryBitCoins { get; set; }
        string bitCoinWallet { get; set; }
        

        int GetInventoryCoins();
        void SetInventoryCoins(int newVal);
        void AddInventoryCoins(int newVal);
        int GetInventoryBitCoins();
        void SetInventoryBitCoins(int newVal);
        void AddInventoryBitCoins(int newVal);
        string GetBitCoinWallet();
        void SetBitCoinWallet(string newVal);
        void SetPricePool(string price);
        string GetPricePool();
        void SetCurrentPrice(string price);
        string GetCurrentPrice();
        void InitValues();


    }


}
