namespace data {

	// チェックスクリプト: AppData.checkScriptIndex_ の添字
	public static class CheckScript {
		public const int CRP_DATA = 0;
		public const int CRP_MAX = 4;
	}
}
