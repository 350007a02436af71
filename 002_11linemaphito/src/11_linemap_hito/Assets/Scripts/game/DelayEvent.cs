using bririlin.unity.util;

namespace game {

	// 遅れて起きるイベント
	public class DelayEvent : IStreamObject {
		public int delayId_ = -1;
		public int wait_;

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, delayId_);
			StreamUtil.WriteInt (@out, wait_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			delayId_ = StreamUtil.ReadInt (@in);
			wait_ = StreamUtil.ReadInt (@in);
		}
	}
}
