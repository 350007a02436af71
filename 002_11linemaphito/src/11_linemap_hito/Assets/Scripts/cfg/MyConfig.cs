namespace cfg
{
	/// <summary>
	/// ゲームの設定 (Config.Create で同じ名前の Config の値になる)
	/// </summary>
	public partial class MyConfig
	{
		public static int  MAJOR_REVISION          = 1;
		public static int  MINOR_REVISION          = 5;
		// 端末のビルド
		public static bool UNITY_EDITOR            = false;
		// アリーナの防衛中も対戦できる
		public static bool ARENA_DEFENSE_DISABLE   = false;
	}
}
