// Stand-in for Unity's PlayerPrefs (engine stand-in): in memory; when Engine.PlayerPrefsFile names a file,
// loaded from it then and written to it (JSON) on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static Store store = new Store();

		public static bool HasKey(string key)
		{
			return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int v;
			return store.ints.TryGetValue(key, out v) ? v : 0;
		}

		public static float GetFloat(string key)
		{
			float v;
			return store.floats.TryGetValue(key, out v) ? v : 0f;
		}

		public static string GetString(string key)
		{
			string v;
			return store.strings.TryGetValue(key, out v) ? v : "";
		}

		/// <summary>
		/// Each Set writes the whole store to the named file at once, while Unity keeps changes in
		/// memory until PlayerPrefs.Save or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); store.strings[key] = value; Save(); }

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}

		static void Save()
		{
			string file = Engine.PlayerPrefsFile;
			if (file != null)
				File.WriteAllText(file, JsonConvert.SerializeObject(store, Formatting.Indented));
		}

		static void Remove(string key)
		{
			store.ints.Remove(key);
			store.floats.Remove(key);
			store.strings.Remove(key);
		}

		internal static void Load(string file)
		{
			if (file != null && File.Exists(file))
				store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(file));
		}

		internal static void Reset()
		{
			store = new Store();
		}
	}
}
