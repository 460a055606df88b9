using System;
using System.IO;
using Xunit;

// The engine is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

		// No message method or coroutine threw: the engine logs each exception as "TypeName: message".
		protected void NoExceptionLogged()
		{
			Assert.DoesNotMatch(@"(?m)^\w+Exception: ", log.ToString());
		}
	}
}
