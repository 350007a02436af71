namespace java.lang
{
	/// <summary>
	/// java.lang.String の static メソッドの移植
	/// </summary>
	public static class JString
	{
		public static string ValueOf(int i)
		{
			return i.ToString();
		}
	}
}
