namespace cfg
{
	/// <summary>
	/// ゲームの設定 (Config.Create で同じ名前の Config の値になる)
	/// </summary>
	public class MyConfig
	{
		public static int  MAJOR_REVISION          = 1;
		public static int  MINOR_REVISION          = 5;
		// 端末のビルド
		public static bool UNITY_EDITOR            = false;
		// アリーナの防衛中も対戦できる
		public static bool ARENA_DEFENSE_DISABLE   = false;

		// 読み込んだセーブを直す (研究所の無いままクエストを終えたセーブに、そのクエストの遅延イベントを起こし直す)
		public static bool PATCH = true;
	}
}
