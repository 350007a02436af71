using System;

namespace bririlin.unity.graph
{
	/// <summary>
	/// 補間
	/// </summary>
	public static class Graph
	{
		/// <summary>
		/// from から to へ duration ステップで補間した t ステップ目の値 (t は範囲外なら端に丸める)
		/// </summary>
		/// <param name="curve">-100..100 0:直線 正:減速(始めが速い) 負:加速(終りが速い)</param>
		public static float Easing(float from, float to, int duration, int t, int curve)
		{
			return from + (to - from) * Rate(duration, t, curve);
		}

		public static int Easing(int from, int to, int duration, int t, int curve)
		{
			return (int)Math.Round(from + (to - from) * (double)Rate(duration, t, curve));
		}

		private static float Rate(int duration, int t, int curve)
		{
			if (duration <= 0 || t >= duration) {
				return 1F;
			}
			if (t <= 0) {
				return 0F;
			}
			double p = (double)t / duration;
			double e = 1.0 + Math.Min(Math.Abs(curve), 100) * 3.0 / 100.0;
			if (curve > 0) {
				p = 1.0 - Math.Pow(1.0 - p, e);
			} else if (curve < 0) {
				p = Math.Pow(p, e);
			}
			return (float)p;
		}
	}
}
