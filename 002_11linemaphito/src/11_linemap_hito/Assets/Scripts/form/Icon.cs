namespace form
{
	/// <summary>
	/// ソフトラベルとアイコンの番号
	/// </summary>
	public class Icon
	{
		public const int LT_BACK	= 3;	//!< AppData.softLabels_ の「戻る」
		public const int CURSOR		= 2;	//!< resCom_ のカーソル
	}
}
