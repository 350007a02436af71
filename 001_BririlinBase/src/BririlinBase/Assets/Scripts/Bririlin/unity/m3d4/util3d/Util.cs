namespace bririlin.unity.m3d4.util3d
{
	/// <summary>
	/// 3D/2D 計算の補助
	/// </summary>
	public static class Util
	{
		private static readonly System.Random random_ = new System.Random();

		/// <summary>
		/// 平面上の線分 (x1,y1)-(x2,y2) と (x3,y3)-(x4,y4) が交差するか
		/// (端点で接するだけの場合は交差としない)
		/// </summary>
		public static bool CheckHitLinePlane(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			// 線分1 の直線に対して線分2 の両端が反対側にあるか
			float ta = (x1 - x2) * (y3 - y1) + (y1 - y2) * (x1 - x3);
			float tb = (x1 - x2) * (y4 - y1) + (y1 - y2) * (x1 - x4);
			if (ta * tb >= 0)
			{
				return false;
			}
			// 線分2 の直線に対して線分1 の両端が反対側にあるか
			float tc = (x3 - x4) * (y1 - y3) + (y3 - y4) * (x3 - x1);
			float td = (x3 - x4) * (y2 - y3) + (y3 - y4) * (x3 - x2);
			return tc * td < 0;
		}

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
