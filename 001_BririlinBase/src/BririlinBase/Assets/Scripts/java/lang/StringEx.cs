namespace java.lang
{
	/// <summary>
	/// java.lang.String のメソッドの移植
	/// </summary>
	public static class StringEx
	{
		/// <summary>String.length()</summary>
		public static int Length(string s)
		{
			return s.Length;
		}

		/// <summary>String.startsWith(prefix, toffset): 範囲外は false</summary>
		public static bool StartsWith(string s, string prefix, int offset)
		{
			if (offset < 0 || offset > s.Length - prefix.Length) {
				return false;
			}
			return string.CompareOrdinal(s, offset, prefix, 0, prefix.Length) == 0;
		}

		/// <summary>String.substring(begin, end)</summary>
		public static string SubstringJ(this string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}
	}
}
