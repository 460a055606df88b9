// Stand-in for Unity's Debug (engine stand-in): messages go to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine(Text(message)); }
		public static void LogError(object message) { Console.WriteLine(Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine(exception.ToString()); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
