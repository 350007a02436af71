using bririlin.unity.native;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 端末の (OS の) メッセージダイアログ。フレームワークのプラグインを通して端末が表示する
	/// </summary>
	public class Dialog
	{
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
			BririlinPlugin.ShowDialog(title_, text_);
		}
	}
}
