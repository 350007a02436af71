using System.Collections.Generic;

namespace bririlin.unity.ui
{
	/// <summary>
	/// フォントの大きさと、文字列のローカライズ (英語版などでの文字の縮小) の切り替え
	/// </summary>
	public partial class Font
	{
		public const int SMALL = 10;
		public const int XSMALL = 8;

		/// <summary>DrawString の右寄せ</summary>
		public const int H_RIGHT = Graphics.RIGHT;

		private static readonly Stack<bool> localize_ = new Stack<bool>();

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
