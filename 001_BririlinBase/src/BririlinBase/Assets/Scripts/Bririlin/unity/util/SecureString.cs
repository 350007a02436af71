namespace bririlin.unity.util
{
	// メモリ上では鍵と XOR して持つ文字列
	public class SecureString
	{
		private readonly char[] value_;
		private readonly char key_;

		public SecureString(string s)
		{
			key_ = (char)System.Random.Shared.Next(1, 0xffff);
			value_ = s.ToCharArray();
			for (int i = 0; i < value_.Length; ++i)
				value_[i] ^= key_;
		}

		public string Get()
		{
			var c = new char[value_.Length];
			for (int i = 0; i < c.Length; ++i)
				c[i] = (char)(value_[i] ^ key_);
			return new string(c);
		}

		public int Length()
		{
			return value_.Length;
		}

		public override string ToString()
		{
			return Get();
		}

		public static string ToString(SecureString s)
		{
			return s == null ? null : s.Get();
		}

		public static SecureString ValueOf(string s)
		{
			return s == null ? null : new SecureString(s);
		}

		public static implicit operator SecureString(string s)
		{
			return ValueOf(s);
		}

		public static implicit operator string(SecureString s)
		{
			return ToString(s);
		}
	}
}
