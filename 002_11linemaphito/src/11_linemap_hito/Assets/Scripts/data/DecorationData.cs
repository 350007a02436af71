using bririlin.unity.util;

namespace data {

	// 勲章: ランクごとの賞品
	public class DecorationData : BaseData {
		public int[][] prizeItems_ = new int[0][];	// ランクごと: [0] 賞品(パック済み) [1] 個数
		public int acquireRank_;					// 受け取ったランク数

		public int GetRankMax ()
		{
			return prizeItems_.Length;
		}

		public override void NewGame ()
		{
			base.NewGame ();
			acquireRank_ = 0;
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteInt (@out, acquireRank_);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			acquireRank_ = StreamUtil.ReadInt (@in);
		}
	}
}
