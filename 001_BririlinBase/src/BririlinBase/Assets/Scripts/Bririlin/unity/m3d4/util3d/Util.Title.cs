namespace bririlin.unity.m3d4.util3d
{
	public static partial class Util
	{
		private static readonly System.Random random_ = new System.Random();

		/// <summary>
		/// 0以上 n未満の乱数
		/// </summary>
		public static int Random(int n)
		{
			lock (random_)
			{
				return random_.Next(n);
			}
		}

		/// <summary>
		/// 配列を同じ値で埋める
		/// </summary>
		public static void ArrayInit(int[] array, int value)
		{
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = value;
			}
		}
	}
}
