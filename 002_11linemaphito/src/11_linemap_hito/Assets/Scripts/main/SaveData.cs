namespace main {

	// ゲームのセーブ(AppData.save_): レコードと lngs の添字
	public static class SaveData {
		public const int RECORD_FILE = 1;		// スロット 0 のセーブ(SaveRecorder.RCI_DATA + スロット)
		public const int RECORD_BACKUP = 3;		// 1つ前のセーブ
		public const int RECORD_MIRROR = 5;		// 最新のセーブの写し

		public const int L_DEBUG_RESTTIME = 0;		// デバッグで進めた時間(ms)
		public const int L_FREE_TIME_LAST_PLAY = 1;	// 最後に遊んだ時刻
		// 14: 読み込んだ時刻(LoadGame)
		public const int L_MAX = 16;
	}
}
