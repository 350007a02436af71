namespace form
{
	/// <summary>
	/// ダイアログの結果
	/// </summary>
	public class MyDialog
	{
		public const int NONE				= -1;	//!< 未選択、キャンセル
		public const int POSITIVE			= 0;
		public const int BUTTON_POSITIVE	= 0;	//!< 1つ目のボタン (はい)
		public const int BUTTON_NEGATIVE	= 1;	//!< 2つ目のボタン (いいえ)
	}
}
