using bririlin.unity.util;

namespace game {

	// 受けているクエスト
	public class Quest : IStreamObject {
		public const int ID_RYUUICHIRO_OFF = 0;

		public int level_;
		public int client_ = -1;				// 依頼人のキャラクター id
		public int[] prizeItems_ = new int[0];	// [0] 賞品(パック済み) [1] 個数

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, level_);
			StreamUtil.WriteInt (@out, client_);
			StreamUtil.WriteArray (@out, prizeItems_, 1);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			level_ = StreamUtil.ReadInt (@in);
			client_ = StreamUtil.ReadInt (@in);
			prizeItems_ = StreamUtil.ReadArray<int[]> (@in, 1);
		}
	}
}
