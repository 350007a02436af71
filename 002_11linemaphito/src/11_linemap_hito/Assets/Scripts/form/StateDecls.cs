namespace form
{
	/// <summary>
	/// SubFormの種類 (SubForm.TYPE_* の別名)
	/// </summary>
	public class StateDecls
	{
		public const int MEN_NEWGAME_DIALOG	= SubForm.TYPE_CREATE_PC;			//!< はじめから (主人公の選択)
		public const int MEN_DBG_TIME		= SubForm.TYPE_DEBUG_TIMEADVANCE;	//!< デバッグ 時間を進める
		public const int SHP_CHARMED_DIALOG	= SubForm.TYPE_BUY_BILLING_ITEM;	//!< 課金アイテム
	}
}
