// Stand-in for Unity's Resources and TextAsset (engine stand-in): assets registered by the host
// (Engine.RegisterResource), or a TextAsset read from <output>/Resources/<path>.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (registry.TryGetValue(path, out asset) && asset != null)
				return asset;
			// Only a .txt file is read here, while Unity's TextAsset also loads other text
			// extensions such as .json, .csv and .bytes.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file))
				return null;
			TextAsset text = new TextAsset(File.ReadAllText(file));
			text.name = Path.GetFileName(path);
			registry[path] = text;
			return text;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		internal static void Reset()
		{
			registry.Clear();
		}
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; }
	}
}
