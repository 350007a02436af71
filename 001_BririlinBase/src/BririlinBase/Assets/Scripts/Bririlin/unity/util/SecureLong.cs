namespace bririlin.unity.util
{
	// メモリ上では鍵と XOR して持つ long
	public struct SecureLong
	{
		private readonly long value_;
		private readonly long key_;

		public SecureLong(long value)
		{
			key_ = System.Random.Shared.NextInt64();
			value_ = value ^ key_;
		}

		public long Get()
		{
			return value_ ^ key_;
		}

		public static implicit operator long(SecureLong s)
		{
			return s.Get();
		}

		public static implicit operator SecureLong(long value)
		{
			return new SecureLong(value);
		}
	}
}
