using System;
using System.IO;

namespace Game.Tests
{
	/// <summary>
	/// Tests that read the log: Debug.Log goes to the console, which is caught for the test.
	/// </summary>
	public abstract class ConsoleLog : IDisposable
	{
		protected readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;

		protected ConsoleLog()
		{
			Console.SetOut(log);
		}

		public void Dispose()
		{
			Console.SetOut(console);
		}
	}
}
