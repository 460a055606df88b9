// Stand-in for Unity's WWW and Caching (engine stand-in): a synchronous HTTP GET done at construction, or,
// when Engine.WwwFolder is set, the file <WwwFolder>/<host>/<path> (missing: error "404 Not Found").
// texture is a new (undecoded) Texture2D when there was no error, else null.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		string body = "", failure;

		public WWW(string url)
		{
			if (Engine.WwwFolder != null)
				ReadFile(url);
			else
				Get(url);
		}

		public string text { get { return body; } }
		public string error { get { return failure; } }
		public Texture2D texture { get { return failure == null ? new Texture2D(1, 1) : null; } }

		void ReadFile(string url)
		{
			Uri uri = new Uri(url);
			string path = uri.AbsolutePath.Trim('/');
			if (path == "")
				path = "index.html";
			string file = Path.Combine(Engine.WwwFolder, uri.Host, Uri.UnescapeDataString(path));
			if (File.Exists(file))
				body = File.ReadAllText(file);
			else
				failure = "404 Not Found";
		}

		void Get(string url)
		{
			try
			{
				using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					string content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (response.IsSuccessStatusCode)
						body = content;
					else
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public void Dispose() { }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool CleanCache() { return true; }
	}
}
