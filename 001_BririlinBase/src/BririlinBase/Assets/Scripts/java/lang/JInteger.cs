namespace java.lang
{
	/// <summary>
	/// java.lang.Integer の移植
	/// </summary>
	public class JInteger
	{
		private readonly int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		/// <summary>10進数の文字列を読む (読めなければ FormatException)</summary>
		public static int ParseInt(string s)
		{
			return int.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
