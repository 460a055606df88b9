// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: stores through the engine's PlayerPrefs, unencrypted
// (a missing key reads 0, "" or false; a bool is stored as an int).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static string GetString(string key) { return PlayerPrefs.GetString(key); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static bool GetBool(string key) { return PlayerPrefs.GetInt(key) == 1; }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
	}
}
