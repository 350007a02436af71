using System;

namespace bririlin.unity.util
{
	/// <summary>
	/// ログ出力
	/// </summary>
	public static class Log
	{
		public static void Info(object msg)
		{
			UnityEngine.Debug.Log(msg);
		}

		public static void Info(string msg, Exception e)
		{
			UnityEngine.Debug.Log(e == null ? msg : msg + "\n" + e);
		}
	}
}
