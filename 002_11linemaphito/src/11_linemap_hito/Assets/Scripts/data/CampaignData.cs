using bririlin.unity.util;

namespace data {

	// キャンペーン(購入セット)。表(campaign.txt)の列: 状態 トリガ pid。回数は [0] 購入 [1] 受け取り
	public class CampaignData : BaseData {
		public int[] totalCount_ = new int[2];
		public int[] dayCount_ = new int[2];
		public int[] periodCount_ = new int[2];

		public CampaignData (int id, string[] row) : base (id, row)
		{
		}

		public override void NewGame ()
		{
			base.NewGame ();
			totalCount_ = new int[2];
			dayCount_ = new int[2];
			periodCount_ = new int[2];
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteArray (@out, new[] { totalCount_, dayCount_, periodCount_ }, 1);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			var counts = StreamUtil.ReadArray<int[][]> (@in, 1);
			totalCount_ = counts [0];
			dayCount_ = counts [1];
			periodCount_ = counts [2];
		}
	}
}
