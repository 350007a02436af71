using UnityEngine;

namespace bririlin.unity.ui
{
	/// <summary>
	/// フォント (寸法はゲーム座標、字形の寸法は描画系の FontMetrics)
	/// </summary>
	public partial class Font
	{
		protected readonly int size_;

		public Font(int size)
		{
			size_ = size;
		}

		public int GetHeight()
		{
			return FontMetrics.Height(size_);
		}

		public int StringWidth(string s)
		{
			return FontMetrics.StringWidth(s, size_);
		}
	}
}
