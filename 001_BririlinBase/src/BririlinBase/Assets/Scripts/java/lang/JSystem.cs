using System;

namespace java.lang
{
	/// <summary>
	/// java.lang.System の移植
	/// </summary>
	public static class JSystem
	{
		public static long CurrentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// System.arraycopy
		/// </summary>
		public static void Arraycopy(Array src, int srcPos, Array dest, int destPos, int length)
		{
			Array.Copy(src, srcPos, dest, destPos, length);
		}

		/// <summary>
		/// システムプロパティ ("microedition.platform" は端末の機種名)
		/// </summary>
		public static string GetProperty(string key)
		{
			switch (key) {
			case "microedition.platform":
				return UnityEngine.SystemInfo.deviceModel;
			}
			return null;
		}
	}
}
