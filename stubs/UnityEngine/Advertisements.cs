// Stand-in for Unity Ads (UnityEngine.Advertisements): plain, no network. A video is ready once Initialize was called,
// and Show answers Finished at once (a video watched to its end), through the options' result callback.
using System;

namespace UnityEngine.Advertisements
{
	// The callers only look for Finished, the one answer of this stand-in.
	public enum ShowResult
	{
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static bool isInitialized;

		public static void Initialize(string gameId)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			options.resultCallback(ShowResult.Finished);
		}
	}
}
