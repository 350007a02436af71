using bririlin.unity.util;

namespace data {

	// マップのイベント。チャレンジのイベントはセーブにまるごと入る(LoadChallenge / SaveChallenge)
	public class MapEventData : BaseData {
		public int[][] enemy_;		// 行: [0] 生き物 id(-1 = なし)
		public bool challenge_;

		public void SaveChallenge (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, id_);
			StreamUtil.WriteArray (@out, enemy_, 4);
			Serialize (@out);
		}

		public void LoadChallenge (java.io.InputStream @in)
		{
			challenge_ = true;
			id_ = StreamUtil.ReadInt (@in);
			enemy_ = StreamUtil.ReadArray<int[][]> (@in, 4);
			Deserialize (@in);
		}
	}
}
