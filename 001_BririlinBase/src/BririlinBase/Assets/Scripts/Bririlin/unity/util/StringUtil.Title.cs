namespace bririlin.unity.util
{
	public static partial class StringUtil
	{
		/// <summary>
		/// width 文字になるまで左を pad で埋める
		/// </summary>
		public static string FormatString(string src, int width, char pad)
		{
			return src.PadLeft(width, pad);
		}
	}
}
