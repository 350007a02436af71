namespace data {

	// 装備パーツ。表(parts.txt)の列: 状態 トリガ pid
	public class PartsData : BaseData {
		public PartsData (int id, string[] row) : base (id, row)
		{
		}
	}
}
