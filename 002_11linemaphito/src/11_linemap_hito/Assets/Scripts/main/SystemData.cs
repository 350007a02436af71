namespace main {

	// システムのセーブ(AppData.sysSave_、レコード 0,0)の添字と初期値
	public static class SystemData {
		// 1: フラグ(ビット 2: フレンドの注意を見た)、28-30: フレンドに見せるリーダーの顔, 職業, ランク(FriendForm)
		public const int I_SND_VOL = 2;				// BGM の音量 0-5
		public const int I_WAV_VOL = 3;				// 効果音の音量 0-5
		public const int I_SHOW_MIGRATION = 4;		// データ移行の状態(AppData.MIG_*)
		public const int I_SELECT_SAVE = 10;		// 選んでいるスロット
		public const int I_SAVE_DATA_EXIST_0 = 11;	// スロットごと: セーブがあればスロット番号、無ければ -1
		public const int I_COIN = 20;				// コインの口座(MyCoin)

		public const int S_RANK_1 = 0;				// ランキング "順位/..."
		public const int S_RANK_2 = 1;
		public const int S_TRANK_1 = 2;				// タイトルで前に見た順位
		public const int S_TRANK_2 = 3;
		public const int S_MEG_ID = 4;				// データ移行のデータコード
		// 10: フレンドに見せるチーム名(FriendForm)

		public static readonly int[] defSysI_ = { 0, 0, 3, 3, 0, 0, 0, 0, 0, 0, 0, -1, -1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, -1, 0, 0, 0 };
		public static readonly string[] defSysS_ = { "", "", "", "", "", "", "", "", "", "", "", "" };
	}
}
