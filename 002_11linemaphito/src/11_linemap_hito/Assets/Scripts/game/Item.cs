using bririlin.unity.util;

namespace game {

	// アイテムの所持数
	public class Item : IStreamObject {
		public int id_;
		public int stock_;

		public void NewGame ()
		{
			stock_ = main.AppData.GetInstance ().itemData_ [id_].initStock_;
		}

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, id_);
			StreamUtil.WriteInt (@out, stock_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			id_ = StreamUtil.ReadInt (@in);
			stock_ = StreamUtil.ReadInt (@in);
		}
	}
}
