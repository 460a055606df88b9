// Stand-in for Unity's WWW and Caching (engine stand-in): no network request. A URL is answered from the local
// folder Engine.WwwFolder: the file <WwwFolder>/<host>/<path> (missing: error "404 Not Found"), or, for the
// exchange-rate service, its replacement (stubs/ExchangeRate), handed the URL and the rate kept in that file.
// texture is a new (undecoded) Texture2D when there was no error, else null.
using System;
using System.IO;
using ExchangeRate;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		string body = "", failure;

		public WWW(string url)
		{
			Uri uri = new Uri(url);
			string path = uri.AbsolutePath.Trim('/');
			if (path == "")
				path = "index.html";
			string file = Path.Combine(Engine.WwwFolder, uri.Host, Uri.UnescapeDataString(path));
			if (!File.Exists(file))
				failure = "404 Not Found";
			else if (uri.Host == BlockchainInfo.Host && path == BlockchainInfo.Path)
				body = BlockchainInfo.ToBtc(uri, File.ReadAllText(file), out failure) ?? "";
			else
				body = File.ReadAllText(file);
		}

		public string text { get { return body; } }
		public string error { get { return failure; } }
		public Texture2D texture { get { return failure == null ? new Texture2D(1, 1) : null; } }

		public void Dispose() { }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool CleanCache() { return true; }
	}
}
