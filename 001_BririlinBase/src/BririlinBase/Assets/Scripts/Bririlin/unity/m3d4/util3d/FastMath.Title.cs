using System;

namespace bririlin.unity.m3d4.util3d
{
	public static partial class FastMath
	{
		/// <summary>
		/// 正弦 (角度は度、範囲外の角度も可)
		/// </summary>
		public static float Sin(int degrees)
		{
			return (float)Math.Sin((degrees % 360) * Math.PI / 180.0);
		}
	}
}
