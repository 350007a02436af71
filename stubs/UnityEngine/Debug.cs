// Stand-in for UnityEngine.Debug: Unity's console log; here the process's standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogException(Exception e)
		{
			Console.Error.WriteLine(e);
		}
	}
}
