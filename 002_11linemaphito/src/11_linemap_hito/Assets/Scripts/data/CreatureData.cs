using bririlin.unity.util;

namespace data {

	// 生き物(図鑑と写真)
	public partial class CreatureData : BaseData {
		public bool lockRandomAppear_;
		public int photoBestRank_ = -1;		// 撮った写真の最高ランク(-1 = なし)
		public int photoPoint_;				// 最高ランクの写真のポイント
		public int[] rankPoints_ = new int[0];	// ランクごとの写真ポイント

		public int GetPhotoPointMax ()
		{
			var max = 0;
			foreach (var p in rankPoints_)
				max = System.Math.Max (max, p);
			return max;
		}

		public override void NewGame ()
		{
			base.NewGame ();
			photoBestRank_ = -1;
			photoPoint_ = 0;
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteInt (@out, photoBestRank_);
			StreamUtil.WriteInt (@out, photoPoint_);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			photoBestRank_ = StreamUtil.ReadInt (@in);
			photoPoint_ = StreamUtil.ReadInt (@in);
		}
	}
}
