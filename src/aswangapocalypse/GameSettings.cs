/*
 * Holds audio, control, coin, wallet and price settings as plain properties, with getters and
 * setters that mirror them into ObscuredPrefs under fixed keys. The constructor loads the control
 * and audio flags and the coin count once. Later Get calls re-read storage and refresh the cached
 * property, while Set and Add calls write through at once. Gyro and joystick flags are kept as
 * opposites, and integer flags use 1 for on and 0 for off.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse
{
	public class GameSettings : IGameSettings
	{
		public int isSFXOn {
			get;
			set;
		}

		public int isBGMOn {
			get;
			set;
		}

		public int isGyroOn {
			get; 
			set;
		}

		public int isJoystickOn {
			get;
			set;
		}

		public int inventoryCoins {
			get;
			set;
		}

		public int inventoryBitCoins {
			get;
			set;
		}

		public string bitCoinWallet {
			get;
			set;
		}

		public string pricePool {
			get;
			set;
		}

		public string currentPrice {
			get;
			set;
		}

		public GameSettings ()
		{	
			InitValues ();
		}

		public void InitValues ()
		{
			// The isUsingGyro key marks settings as saved before, and only then are music, SFX and
			// coins read. Otherwise the defaults apply: joystick, music and SFX on, and zero
			// coins.
			if (ObscuredPrefs.HasKey ("isUsingGyro")) {
				if (ObscuredPrefs.GetFloat ("isUsingGyro") == 1) {
					isGyroOn = 1;
					isJoystickOn = 0;
				} else {
					isGyroOn = 0;
					isJoystickOn = 1;
				}

				isBGMOn = ObscuredPrefs.GetInt ("isMusicOn");
				isSFXOn = ObscuredPrefs.GetInt ("isSFXOn");
				inventoryCoins = ObscuredPrefs.GetInt ("InventoryCoins");
			} else {
				isGyroOn = 0;
				isJoystickOn = 1;
				isBGMOn = 1;
				isSFXOn = 1;
				inventoryCoins = 0;
			}
		}

		public int GetInventoryCoins ()
		{
			// When the key is missing, the cached inventoryCoins is left unchanged and 0 is
			// returned.
			if (ObscuredPrefs.HasKey ("InventoryCoins")) {
				inventoryCoins = ObscuredPrefs.GetInt ("InventoryCoins");
				return inventoryCoins;
			}
			return 0;
		}

		public int GetInventoryBitCoins ()
		{
			if (ObscuredPrefs.HasKey ("InventoryBitCoins")) {
				inventoryBitCoins = ObscuredPrefs.GetInt ("InventoryBitCoins");
				return inventoryBitCoins;
			}

			return 0;
		}

		public void SetBitCoinWallet (string wallet)
		{
			// Storing "nowallet" through this setter makes GetBitCoinWallet report that there is
			// no wallet.
			bitCoinWallet = wallet;
			ObscuredPrefs.SetString ("BitCoinWallet", bitCoinWallet);
		}

		/// <summary>
		/// Returns an empty string when no wallet key is stored or it holds the "nowallet" sentinel.
		/// </summary>
		public string GetBitCoinWallet ()
		{
			if (ObscuredPrefs.HasKey ("BitCoinWallet") && ObscuredPrefs.GetString ("BitCoinWallet") != "nowallet") {
				bitCoinWallet = ObscuredPrefs.GetString ("BitCoinWallet");
				return bitCoinWallet;
			} else if (ObscuredPrefs.GetString ("BitCoinWallet") == "nowallet") {
				return string.Empty;
			}

			return string.Empty;
		}

		public void SetPricePool (string price)
		{
			pricePool = price;
			ObscuredPrefs.SetString ("PricePool", price);
		}

		public string GetPricePool ()
		{
			if (ObscuredPrefs.HasKey ("PricePool")) {
				pricePool = ObscuredPrefs.GetString ("PricePool");
				return pricePool;
			}
			return string.Empty;
		}

		public void SetCurrentPrice (string price)
		{
			currentPrice = price;
			ObscuredPrefs.SetString ("CurrentPrice", price);
		}

		public string GetCurrentPrice ()
		{
			if (ObscuredPrefs.HasKey ("CurrentPrice")) {
				currentPrice = ObscuredPrefs.GetString ("CurrentPrice");
				return currentPrice;
			}
			return string.Empty;
		}

		public void SetInventoryCoins (int newVal)
		{
			inventoryCoins = newVal;
			ObscuredPrefs.SetInt ("InventoryCoins", inventoryCoins);
		}

		public void SetInventoryBitCoins (int newVal)
		{
			inventoryBitCoins = newVal;
			ObscuredPrefs.SetInt ("InventoryBitCoins", inventoryBitCoins);
		}

		public void AddInventoryCoins (int newVal)
		{
			// Adds to the stored value rather than the cached property; for example, stored 40
			// plus 15 writes 55. With no key, the amount itself becomes the starting total.
			if (ObscuredPrefs.HasKey ("InventoryCoins")) {
				int currentVal = ObscuredPrefs.GetInt ("InventoryCoins");
				inventoryCoins = currentVal + newVal;
				ObscuredPrefs.SetInt ("InventoryCoins", inventoryCoins);
			} else {
				inventoryCoins = newVal;
				ObscuredPrefs.SetInt ("InventoryCoins", inventoryCoins);
			}
		}

		public void AddInventoryBitCoins (int newVal)
		{
			// Same read-add-write pattern as AddInventoryCoins, but under the InventoryBitCoins
			// key.
			if (ObscuredPrefs.HasKey ("InventoryBitCoins")) {
				int currentVal = ObscuredPrefs.GetInt ("InventoryBitCoins");
				inventoryBitCoins = currentVal + newVal;
				ObscuredPrefs.SetInt ("InventoryBitCoins", inventoryBitCoins);
			} else {
				inventoryBitCoins = newVal;
				ObscuredPrefs.SetInt ("InventoryBitCoins", inventoryBitCoins);
			}
		}
	}
}
