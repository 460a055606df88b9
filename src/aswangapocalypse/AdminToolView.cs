using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse
{
	/// <summary>
	/// Slots of the tuning table that bullets read by name.
	/// </summary>
	public enum ADMIN_VALUE_TYPE
	{
		BULLET_LIFE_SPAN = 3,
		BULLET_SPEED = 4,
		BULLET_ROTATE_SPEED = 5
	}

	public enum AdminToolType
	{
		POWER_TIME = 11
	}

	/// <summary>
	/// The debug admin tool on the "DataPrefs" prefab. The tuning table is static and stored as
	/// ObscuredPrefs floats, one key per slot; the menu reads and writes some of the same keys by
	/// name.
	/// </summary>
	public class AdminToolView : View
	{
		public static bool isDebug;

		public static string[] data = {
			"minTimeDurationForMonster",		// 0
			"maxTimeDurationForMonster",		// 1
			"maxEnemyCount",					// 2
			"bulletLifeSpan",					// 3
			"bulletSpeed",						// 4
			"bulletRotateSpeed",				// 5
			"minTimeDurationForCoin",			// 6
			"maxTimeDurationForCoin",			// 7
			"coinLifeTime",						// 8
			"minTimeDurationForPowerUps",		// 9
			"maxTimeDurationForPowerUps",		// 10
			"powerUpLifeSpan",					// 11
			"powerUpIncreasingSpawnTimeMin",	// 12
			"powerUpIncreasingSpawnTimeMax",	// 13
			"startTimeHPPowerUp",				// 14
			"playerLife",						// 15
			"playerSpeed",						// 16
			"playerSpeedJoystick",				// 17
			"isUsingGyro",						// 18
			"shipRotateSpeed",					// 19
			"isGodMode",						// 20
			"bestScore"							// 21
		};

		/// <summary>
		/// What a slot reads until it is saved; nothing is written for them, since HasKey on
		/// "isUsingGyro" and "bestScore" means "saved before".
		/// </summary>
		static float[] defaults = { 3, 5, 3, 5, 1.5f, 100, 5, 10, 5, 10, 20, 5, 5, 10, 20, 5, 30, 20, 0, 100, 0, 0 };

		/// <summary>
		/// The panel's fields, indexed by slot; a slot without a field is left out.
		/// </summary>
		public UIInput[] inputs;

		/// <summary>
		/// The panel with the fields and the buttons: shown only in a debug build (isDebug).
		/// </summary>
		public GameObject panel;

		public Signal OnSetDataGlobal = new Signal();
		public Signal OnSaveDataGlobal = new Signal();
		public Signal OnUseGyroSignal = new Signal();
		public Signal OnUseJoystickSignal = new Signal();
		public Signal OnHideAdminTool = new Signal();
		public Signal<int> OnSpawnEnemy = new Signal<int>();
		public Signal<int> OnSpawnPowerUp = new Signal<int>();
		public Signal OnSpawnHpPowerUp = new Signal();
		public Signal OnSpawnCoin = new Signal();

		public static float GetData(int slot)
		{
			if (ObscuredPrefs.HasKey(data[slot]))
				return ObscuredPrefs.GetFloat(data[slot]);
			return defaults[slot];
		}

		public static void SaveData(int slot, float value)
		{
			ObscuredPrefs.SetFloat(data[slot], value);
		}

		/// <summary>
		/// Shows the panel in a debug build, the table in the fields, and lets every view load it.
		/// </summary>
		internal void Init()
		{
			panel.SetActive(isDebug);
			FillInputs();
			OnSetDataGlobal.Dispatch();
		}

		void FillInputs()
		{
			for (int i = 0; i < inputs.Length; i++)
			{
				if (inputs[i] != null)
					inputs[i].value = GetData(i).ToString();
			}
		}

		/// <summary>
		/// Stores the typed values, then every view reloads the table.
		/// </summary>
		public void ClickSetData()
		{
			for (int i = 0; i < inputs.Length; i++)
			{
				float value;
				if (inputs[i] != null && float.TryParse(inputs[i].value, out value))
					SaveData(i, value);
			}
			OnSetDataGlobal.Dispatch();
		}

		/// <summary>
		/// Every view writes its current values to the table, which the fields then show.
		/// </summary>
		public void ClickSaveData()
		{
			OnSaveDataGlobal.Dispatch();
			FillInputs();
		}

		public void ClickUseGyro()
		{
			OnUseGyroSignal.Dispatch();
		}

		public void ClickUseJoystick()
		{
			OnUseJoystickSignal.Dispatch();
		}

		public void ClickHide()
		{
			OnHideAdminTool.Dispatch();
			gameObject.SetActive(false);
		}

		public void ClickSpawnEnemy(int index)
		{
			OnSpawnEnemy.Dispatch(index);
		}

		public void ClickSpawnPowerUp(int index)
		{
			OnSpawnPowerUp.Dispatch(index);
		}

		public void ClickSpawnHpPowerUp()
		{
			OnSpawnHpPowerUp.Dispatch();
		}

		public void ClickSpawnCoin()
		{
			OnSpawnCoin.Dispatch();
		}
	}
}
