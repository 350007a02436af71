using bririlin.unity.util;

namespace game {

	// ロビーのプレイヤー
	public class LobbyPlayer : IStreamObject {
		public int id_;

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, id_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			id_ = StreamUtil.ReadInt (@in);
		}
	}
}
