using bririlin.unity.util;

namespace game {

	// 持っている機体: 機体ごとの id(AppData.PatchAirplaneIds が振る)と機体データ
	public class Airplane : IStreamObject {
		public int id_ = -1;
		public int dataId_;

		public void Init (data.AirplaneData ad)
		{
			dataId_ = ad.id_;
		}

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, id_);
			StreamUtil.WriteInt (@out, dataId_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			id_ = StreamUtil.ReadInt (@in);
			dataId_ = StreamUtil.ReadInt (@in);
		}
	}
}
