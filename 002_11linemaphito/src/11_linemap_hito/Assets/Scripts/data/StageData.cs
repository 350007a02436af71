using bririlin.unity.util;

namespace data {

	// ステージ。チャレンジのステージはセーブにまるごと入る(LoadChallenge / SaveChallenge)
	public class StageData : BaseData {
		public const int STATE_CLEAR = 2;

		public int stageNo_;
		public int[][] creatures_ = new int[0][];	// 行: [0] 生き物 id(-1 = なし) [3] 1 = 出さない [4+ステージ番号] 出現率
		public int[][] boss_ = new int[0][];		// 行: [0] 生き物 id(-1 = なし)
		public int firstPrizeItem_ = -1;			// 初回クリア賞品(パック済み)
		public int firstPrizeItemNum_;
		public bool acquireFirstPrize_;
		public int achievePrizeItem_ = -1;			// 達成賞品(パック済み)
		public int achievePrizeItemNum_;
		public bool acquireAchievePrize_;
		private bool challenge_;

		public bool IsChallenge ()
		{
			return challenge_;
		}

		public int[][] GetCreatures ()
		{
			return creatures_;
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteBoolean (@out, acquireFirstPrize_);
			StreamUtil.WriteBoolean (@out, acquireAchievePrize_);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			acquireFirstPrize_ = StreamUtil.ReadBoolean (@in);
			acquireAchievePrize_ = StreamUtil.ReadBoolean (@in);
		}

		public void SaveChallenge (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, id_);
			StreamUtil.WriteInt (@out, stageNo_);
			StreamUtil.WriteArray (@out, new[] { creatures_, boss_ }, 4);
			StreamUtil.WriteArray (@out, new[] { firstPrizeItem_, firstPrizeItemNum_, achievePrizeItem_, achievePrizeItemNum_ }, 4);
			Serialize (@out);
		}

		public void LoadChallenge (java.io.InputStream @in)
		{
			challenge_ = true;
			id_ = StreamUtil.ReadInt (@in);
			stageNo_ = StreamUtil.ReadInt (@in);
			var tables = StreamUtil.ReadArray<int[][][]> (@in, 4);
			creatures_ = tables [0];
			boss_ = tables [1];
			var prizes = StreamUtil.ReadArray<int[]> (@in, 4);
			firstPrizeItem_ = prizes [0];
			firstPrizeItemNum_ = prizes [1];
			achievePrizeItem_ = prizes [2];
			achievePrizeItemNum_ = prizes [3];
			Deserialize (@in);
		}
	}
}
