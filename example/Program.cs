using System;

namespace Example
{
	/// <summary>
	/// The start: sets up the engine stand-in as Unity would (scenes, prefabs, settings), then runs
	/// the commands typed on standard input, one a line, until "quit".
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Host.Start(args.Length > 0 ? args[0] : Host.GAME);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Host.Command(line))
					break;
			}
		}
	}
}
