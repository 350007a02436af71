namespace data {

	public partial class CreatureData {
		public const int E_REQUIRE_LEVEL	= 0;	//!< 表: レベルアップに要る経験値
		public const int P_PARAM_UP			= 0;	//!< 列: ランクごとに (レベル1の値, 1レベルの増え, 上限) の3列

		private static readonly int[][] RANK_TABLES = {
			// E_REQUIRE_LEVEL: ランク0〜3
			new int[] { 10, 5, 999, 15, 8, 999, 20, 12, 9999, 30, 20, 9999 },
		};

		/// <summary>
		/// ランクの列 param からレベルの値を求める
		/// </summary>
		public static int GetValueFromRank (int table, int param, int level)
		{
			int[] row = RANK_TABLES [table];
			return System.Math.Min (row [param] + row [param + 1] * (level - 1), row [param + 2]);
		}
	}
}
