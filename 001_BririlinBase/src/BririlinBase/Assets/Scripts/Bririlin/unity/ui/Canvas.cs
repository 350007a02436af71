using bririlin.unity.util;

namespace bririlin.unity.ui
{
	/// <summary>
	/// メインキャンバス (ソフトキーのラベルを持つ)
	/// </summary>
	public partial class Canvas
	{
		private static Canvas instance_;

		/// <summary>ソフトキーのラベル (左, 右, 3, 4)、翻訳済み</summary>
		protected readonly string[] softLabels_ = new string[4];

		public Canvas()
		{
			instance_ = this;
		}

		public static Canvas GetInstance()
		{
			return instance_;
		}

		public void SetSoftLabel(string left, string right, string soft3, string soft4)
		{
			lock (softLabels_) {
				softLabels_[0] = Language.TranslateSoftLabel(left);
				softLabels_[1] = Language.TranslateSoftLabel(right);
				softLabels_[2] = Language.TranslateSoftLabel(soft3);
				softLabels_[3] = Language.TranslateSoftLabel(soft4);
			}
		}

		/// <summary>
		/// ソフトキーのラベル
		/// </summary>
		/// <param name="index">0:左 1:右 2:ソフト3 3:ソフト4</param>
		public string GetSoftLabel(int index)
		{
			lock (softLabels_) {
				return softLabels_[index];
			}
		}
	}
}
