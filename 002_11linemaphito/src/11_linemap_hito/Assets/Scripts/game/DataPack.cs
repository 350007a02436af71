using bririlin.unity.util;

namespace game {

	// 品物の包み: 種類(アイテム/機体/パーツ)と id。int 1つに詰めた形(種類 << 24 | id)からも作れる
	public class DataPack : IStreamObject {
		public const int KIND_ITEM = 1;
		public const int KIND_AIRPLANE = 2;
		public const int KIND_PARTS = 3;

		// 読み込み中の包み: マスターデータとの結び付けは EndDeserialize で
		private static System.Collections.Generic.List<DataPack> loading_;

		public int kind_;
		public int id_;
		private data.BaseData data_;

		public DataPack ()
		{
		}

		public DataPack (int kind, int id)
		{
			kind_ = kind;
			id_ = id;
			Resolve ();
		}

		// 詰めた形から。マスターデータに無ければ null
		public static DataPack Unpack (int packed)
		{
			var pack = new DataPack (packed >> 24 & 0xff, packed & 0xffffff);
			return pack.data_ == null ? null : pack;
		}

		public static void BeginDeserialize ()
		{
			loading_ = new System.Collections.Generic.List<DataPack> ();
		}

		public static void EndDeserialize ()
		{
			foreach (var pack in loading_)
				pack.Resolve ();
			loading_ = null;
		}

		private void Resolve ()
		{
			var apdat = main.AppData.GetInstance ();
			data.BaseData[] list = kind_ == KIND_ITEM ? apdat.itemData_ : kind_ == KIND_AIRPLANE ? apdat.airplaneData_ : kind_ == KIND_PARTS ? apdat.partsData_ : null;
			data_ = list != null && 0 <= id_ && id_ < list.Length ? list [id_] : null;
		}

		// hidden: まだ見つけていないアイテムも返す
		public data.ItemData GetItemData (bool hidden)
		{
			var item = data_ as data.ItemData;
			return item != null && (hidden || item.state_ != data.BaseData.STATE_HIDDEN) ? item : null;
		}

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteByte (@out, kind_);
			StreamUtil.WriteInt (@out, id_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			kind_ = StreamUtil.ReadByte (@in);
			id_ = StreamUtil.ReadInt (@in);
			if (loading_ != null)
				loading_.Add (this);
			else
				Resolve ();
		}
	}
}
