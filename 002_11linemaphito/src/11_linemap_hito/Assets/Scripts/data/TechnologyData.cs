using bririlin.unity.util;

namespace data {

	// 技術: レベルアップごとに要る品
	public class TechnologyData : BaseData {
		public int[][] levelups_ = new int[0][];	// レベルごと: [0] アイテム id(-1 = なし) [1] 個数
		public int level_;

		public override void NewGame ()
		{
			base.NewGame ();
			level_ = 0;
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteInt (@out, level_);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			level_ = StreamUtil.ReadInt (@in);
		}
	}
}
