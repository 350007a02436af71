namespace data {

	// 装備パーツ。表(parts.txt)の列: 状態 トリガ pid 名前
	public partial class PartsData : BaseData {
		public string name_;

		public PartsData (int id, string[] row) : base (id, row)
		{
			name_ = row [3];
		}
	}
}
