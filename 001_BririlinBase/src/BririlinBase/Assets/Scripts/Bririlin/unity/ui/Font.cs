using System.Collections.Generic;
using UnityEngine;

namespace bririlin.unity.ui
{
	/// <summary>
	/// フォント (寸法はゲーム座標、字形の寸法は描画系の FontMetrics) と、文字列のローカライズ (英語版などでの文字の縮小) の切り替え
	/// </summary>
	public class Font
	{
		public const int SMALL = 10;
		public const int XSMALL = 8;

		/// <summary>DrawString の右寄せ</summary>
		public const int H_RIGHT = Graphics.RIGHT;

		private static readonly Stack<bool> localize_ = new Stack<bool>();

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

		public static void PushLocalizeSetting(bool enable)
		{
			lock (localize_) {
				localize_.Push(enable);
			}
		}

		public static void PopLocalizeSetting()
		{
			lock (localize_) {
				if (localize_.Count > 0) {
					localize_.Pop();
				}
			}
		}

		/// <summary>
		/// ローカライズが有効か (既定は有効)
		/// </summary>
		public static bool IsLocalize()
		{
			lock (localize_) {
				return localize_.Count == 0 || localize_.Peek();
			}
		}
	}
}
