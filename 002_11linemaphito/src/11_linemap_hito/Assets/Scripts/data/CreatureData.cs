using bririlin.unity.util;

namespace data {

	// 生き物(図鑑と写真)
	public class CreatureData : BaseData {
		public const int E_REQUIRE_LEVEL	= 0;	//!< 表: レベルアップに要る経験値
		public const int P_PARAM_UP			= 0;	//!< 列: ランクごとに (レベル1の値, 1レベルの増え, 上限) の3列

		private static readonly int[][] RANK_TABLES = {
			// E_REQUIRE_LEVEL: ランク0〜3
			new int[] { 10, 5, 999, 15, 8, 999, 20, 12, 9999, 30, 20, 9999 },
		};

		public bool lockRandomAppear_;
		public int photoBestRank_ = -1;		// 撮った写真の最高ランク(-1 = なし)
		public int photoPoint_;				// 最高ランクの写真のポイント
		public int[] rankPoints_ = new int[0];	// ランクごとの写真ポイント

		public int GetPhotoPointMax ()
		{
			var max = 0;
			foreach (var p in rankPoints_)
				max = System.Math.Max (max, p);
			return max;
		}

		public override void NewGame ()
		{
			base.NewGame ();
			photoBestRank_ = -1;
			photoPoint_ = 0;
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteInt (@out, photoBestRank_);
			StreamUtil.WriteInt (@out, photoPoint_);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			photoBestRank_ = StreamUtil.ReadInt (@in);
			photoPoint_ = StreamUtil.ReadInt (@in);
		}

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
