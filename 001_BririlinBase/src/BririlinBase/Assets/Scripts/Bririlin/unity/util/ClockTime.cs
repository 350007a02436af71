using System;

namespace bririlin.unity.util
{
	/// <summary>
	/// 時計
	/// </summary>
	public static class ClockTime
	{
		/// <summary>現在時刻 (1970年からのミリ秒)</summary>
		public static long GetTime()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}
