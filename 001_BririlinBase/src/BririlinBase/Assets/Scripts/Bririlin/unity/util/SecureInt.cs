namespace bririlin.unity.util
{
	// メモリ上では鍵と XOR して持つ int
	public struct SecureInt
	{
		private readonly int value_;
		private readonly int key_;

		public SecureInt(int value)
		{
			key_ = System.Random.Shared.Next();
			value_ = value ^ key_;
		}

		public int Get()
		{
			return value_ ^ key_;
		}

		public static implicit operator int(SecureInt s)
		{
			return s.Get();
		}

		public static implicit operator SecureInt(int value)
		{
			return new SecureInt(value);
		}
	}
}
