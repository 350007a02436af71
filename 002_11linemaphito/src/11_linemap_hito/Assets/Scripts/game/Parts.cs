using bririlin.unity.util;

namespace game {

	// 持っている装備パーツ
	public class Parts : IStreamObject {
		public int dataId_;

		// 強化スロット
		public class ReinforceSlot {
		}

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, dataId_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			dataId_ = StreamUtil.ReadInt (@in);
		}
	}
}
