namespace java.lang
{
	/// <summary>
	/// java.lang.Math
	/// </summary>
	public static class JMath
	{
		/// <summary>
		/// 絶対値
		/// </summary>
		public static int Abs(int a)
		{
			return (a < 0) ? -a : a;
		}
	}
}
