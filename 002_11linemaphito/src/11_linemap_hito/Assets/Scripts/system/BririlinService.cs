namespace system {

	// ブリリンのサービス。ゲームのセーブにはサービスのデータ(DI_BRIRILIN)が入る
	public partial class BririlinService {
		private static readonly BririlinService instance_ = new BririlinService ();

		private byte[] gameData_ = new byte[0];

		public static BririlinService GetInstance ()
		{
			return instance_;
		}

		// ゲームのセーブから: サービスのデータ
		public void LoadGame (byte[] data)
		{
			gameData_ = data ?? new byte[0];
		}

		// ゲームのセーブへ
		public byte[] SaveGame ()
		{
			return gameData_;
		}
	}
}
