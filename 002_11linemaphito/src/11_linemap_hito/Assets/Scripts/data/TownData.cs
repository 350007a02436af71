using bririlin.unity.util;

namespace data {

	// 町: 売っている品
	public class TownData : BaseData {
		public int[][] items_ = new int[0][];	// 品ごと: [0] 品(パック済み) [5] 数量
		public int[] buyItemNum_ = new int[0];	// 品ごとに買った数

		public override void NewGame ()
		{
			base.NewGame ();
			buyItemNum_ = new int[items_.Length];
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteArray (@out, buyItemNum_, 4);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			buyItemNum_ = (int[])StreamUtil.ReadArray (@in, new int[items_.Length], 4);
		}
	}
}
