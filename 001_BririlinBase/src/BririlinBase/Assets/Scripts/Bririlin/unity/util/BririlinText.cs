namespace bririlin.unity.util
{
	/// <summary>
	/// ゲーム側の翻訳呼び出し (Language.LT)
	/// </summary>
	public class BririlinText
	{
		public static string LT(string text)
		{
			return Language.LT(text);
		}

		public static string LT(string text, string arg)
		{
			return Language.LT(text, arg);
		}

		public static string LT(string text, long arg)
		{
			return Language.LT(text, arg);
		}
	}
}
