using System;

namespace bririlin.unity.m3d4.util3d
{
	/// <summary>
	/// 数学関数 (float 版)
	/// </summary>
	public static partial class FastMath
	{
		/// <summary>
		/// 平方根
		/// </summary>
		public static float Sqrt(float value)
		{
			return (float)Math.Sqrt(value);
		}
	}
}
