namespace data {

	// アイテム。表(item.txt)の列: 状態 トリガ pid 名前 カテゴリ 初期個数
	public class ItemData : BaseData {
		public const int ID_MONEY = 0;
		public const int ID_TEST_CAMERA = 1;
		public const int CAT_PRESENT = 2;

		public string name_;
		public int category_;
		public int initStock_;

		public ItemData (int id, string[] row) : base (id, row)
		{
			name_ = row [3];
			category_ = Int (row [4]);
			initStock_ = Int (row [5]);
		}

		// 持っている数
		public long GetStock ()
		{
			return main.AppData.GetInstance ().items_ [id_].stock_;
		}
	}
}
