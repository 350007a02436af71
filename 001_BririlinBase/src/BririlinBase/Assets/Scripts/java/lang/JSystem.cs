using System;

namespace java.lang
{
	/// <summary>
	/// java.lang.System の移植
	/// </summary>
	public static partial class JSystem
	{
		public static long CurrentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// システムプロパティ ("microedition.platform" は端末の機種名)
		/// </summary>
		public static string GetProperty(string key)
		{
			switch (key) {
			case "microedition.platform":
				return UnityEngine.SystemInfo.deviceModel;
			case "line.separator":
				return "\n";
			}
			return null;
		}
	}
}
