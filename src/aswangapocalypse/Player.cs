/*
 * Keeps a player's life, coin count and status flags in ObscuredInt and ObscuredBool values, with
 * helpers for coins and life. InitValues resets the flags and the per-round counters of the coin
 * and the three power-up views. It then loads the coin count from the saved inventory key, and
 * SaveInventoryCoins writes the current count back under the same key.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse
{
	public class Player : IPlayer
	{
		#region IPlayer implementation

		public event OnPlayerEvent onIncreaseCoins;

		public event OnPlayerEvent onDie;

		public ObscuredInt life {
			get;
			set;
		}

		public ObscuredInt coins {
			get;
			set;
		}

		public ObscuredBool isVulnerable {
			get;
			set;
		}

		public ObscuredBool isDead {
			get;
			set;
		}

		public ObscuredInt isGodMode {
			get;
			set;
		}

		public ObscuredInt isSuperMode {
			get;
			set;
		}

		public ObscuredBool isPowerUpAvailable {
			get;
			set;
		}

		/// <summary>
		/// Indexed by the inventoryKeys enum, so the array and the enum must list their entries in
		/// the same order.
		/// </summary>
		public string[] inventoryNames = new string[]{ "InventoryCoins" };

		public enum inventoryKeys
		{
			INVENTORY_COINS
		}

		public static ObscuredInt superCoinValue = 0;
		public static ObscuredInt ressurectValue = 100;
		public static ObscuredInt rewardValue = 100;
		public static ObscuredInt purchaseValue = 100;
		public static ObscuredInt MAX_LIFE = 5;

		public void AddCoins (int x)
		{
			coins += x;
		}

		public void SetCoins (int x)
		{
			coins = x;
		}

		public ObscuredInt GetCoins ()
		{
			return coins;
		}

		public void AddLife (int count)
		{
			// Life is first raised to at least zero and the result is then capped at MAX_LIFE. For
			// example, with MAX_LIFE 5, life 4 plus 3 gives 7, which is cut to 5. No life is added
			// when life is already at the cap.
			if (life < 0) {
				life = 0;
			}

			if (life < MAX_LIFE) {
				life += count;
			}

			if (life > MAX_LIFE) {
				life = MAX_LIFE;
			}
		}

		public void InitValues ()
		{
			isVulnerable = true;
			isDead = false;
			isGodMode = 0;
			isSuperMode = 0;
			isPowerUpAvailable = true;

			PowerUpExplosionView.countPerRound = 0;
			PowerUpHPView.countPerRound = 0;
			PowerUpSlowView.countPerRound = 0;
			CoinView.countPerRound = 0;
			SetCoins (GetInventoryCoinCount ());
		}

		public ObscuredInt GetInventoryCoinCount ()
		{
			if (ObscuredPrefs.HasKey (inventoryNames [(int)inventoryKeys.INVENTORY_COINS])) {
				return ObscuredPrefs.GetInt (inventoryNames [(int)inventoryKeys.INVENTORY_COINS]);
			}

			return 0;
		}

		public void SaveInventoryCoins ()
		{
			ObscuredPrefs.SetInt (inventoryNames [(int)inventoryKeys.INVENTORY_COINS], coins);
		}

		public ObscuredInt GetLife ()
		{
			return life;
		}

		#endregion
	}
}
