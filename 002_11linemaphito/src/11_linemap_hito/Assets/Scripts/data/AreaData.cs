namespace data {

	// エリア。表(area.txt)の列: 状態 トリガ pid 名前 アイコン ステージ(id を "/" 区切り、"-" = なし)
	public class AreaData : BaseData {
		public string name_;
		public int icon_;
		public int[] stages_;

		public AreaData (int id, string[] row) : base (id, row)
		{
			name_ = row [3];
			icon_ = Int (row [4]);
			stages_ = row [5] == "-" ? new int[0] : System.Array.ConvertAll (row [5].Split ('/'), Int);
		}
	}
}
