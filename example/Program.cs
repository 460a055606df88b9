using System;
using System.IO;
using System.Linq;

namespace Example
{
	/// <summary>
	/// The start: sets up the engine stand-in as Unity would (scenes, prefabs, settings), then runs
	/// the commands typed on standard input, one a line, until "quit" or Application.Quit. Arguments: the mode
	/// ("game", "app42-tester" or "bitcoin-tester") and "--offline".
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string mode = args.FirstOrDefault(a => !a.StartsWith("--")) ?? Host.GAME;
			string www = args.Contains("--offline") ? Host.OfflineFolder : Host.OnlineFolder;
			Host.Start(mode, Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"), www);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Host.Command(line))
					break;
			}
		}
	}
}
