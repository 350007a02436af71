using System;
using System.Text;

namespace bririlin.unity.util
{
	/// <summary>
	/// 文字列ユーティリティ
	/// </summary>
	public static class StringUtil
	{
		/// <summary>src 中の from をすべて to に置換する</summary>
		public static string Replace(string src, string from, string to)
		{
			if (src == null || from.Length == 0) {
				return src;
			}
			return src.Replace(from, to ?? "");
		}

		/// <summary>src 中の &lt;0&gt;, &lt;1&gt;, ... をタブ区切りの args の各項目に置換する</summary>
		public static string Replace(string src, string args)
		{
			if (src == null || string.IsNullOrEmpty(args)) {
				return src;
			}
			string[] values = Split(args, "\t");
			StringBuilder sb = new StringBuilder(src);
			for (int i = 0; i < values.Length; i++) {
				sb.Replace("<" + i + ">", values[i]);
			}
			return sb.ToString();
		}

		/// <summary>sep で分割する (空の項目も残す)</summary>
		public static string[] Split(string src, string sep)
		{
			return src.Split(new string[] { sep }, StringSplitOptions.None);
		}

		/// <summary>
		/// width 文字になるまで左を pad で埋める
		/// </summary>
		public static string FormatString(string src, int width, char pad)
		{
			return src.PadLeft(width, pad);
		}
	}
}
