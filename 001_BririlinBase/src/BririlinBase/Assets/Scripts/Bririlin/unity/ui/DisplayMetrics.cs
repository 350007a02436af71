using UnityEngine;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 画面の表示情報 (Android の DisplayMetrics)
	/// </summary>
	public static class DisplayMetrics
	{
		/// <summary>dp あたりのピクセル数 (160dpi で 1)</summary>
		public static float Density
		{
			get { return Screen.dpi / 160f; }
		}
	}
}
