// Stand-in for Unity's Debug (engine stand-in): messages go to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogError(object message) { Console.WriteLine(Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
