using System.Collections.Generic;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 端末の (OS の) メッセージダイアログ。表示したものは端末側の一覧に残り、画面の表示と一緒に読める
	/// </summary>
	public class Dialog
	{
		private static readonly object lock_ = new object();
		private static readonly List<string> shown_ = new List<string>();

		private string title_;
		private string text_ = "";

		public Dialog(int type, string title)
		{
			title_ = title;
		}

		public Dialog SetText(string text)
		{
			text_ = text;
			return this;
		}

		public void Show()
		{
			lock (lock_) {
				shown_.Add(title_ + ": " + text_);
			}
		}

		/// <summary>
		/// これまでに表示されたダイアログ (古い順)
		/// </summary>
		public static string[] GetShown()
		{
			lock (lock_) {
				return shown_.ToArray();
			}
		}
	}
}
