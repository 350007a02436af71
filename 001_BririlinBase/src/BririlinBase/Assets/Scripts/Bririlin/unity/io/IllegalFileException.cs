namespace bririlin.unity.io
{
	// レコードが読み書きできない
	public class IllegalFileException : System.Exception
	{
		public IllegalFileException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
