using System;

namespace bririlin.unity.m3d4.util3d
{
	/// <summary>
	/// 数学関数 (float 版)
	/// </summary>
	public static class FastMath
	{
		/// <summary>
		/// 平方根
		/// </summary>
		public static float Sqrt(float value)
		{
			return (float)Math.Sqrt(value);
		}

		/// <summary>
		/// 正弦 (角度は度、範囲外の角度も可)
		/// </summary>
		public static float Sin(int degrees)
		{
			return (float)Math.Sin((degrees % 360) * Math.PI / 180.0);
		}
	}
}
