namespace bririlin.unity.util
{
	/// <summary>
	/// ビットフラグ操作
	/// </summary>
	public class BitUtil
	{
		public static bool Check(int value, int mask)
		{
			return (value & mask) != 0;
		}

		public static int On(int value, int mask)
		{
			return value | mask;
		}
	}
}
