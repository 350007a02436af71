namespace data {

	// クエスト
	public class QuestData : BaseData {
		public const int STATE_CLEAR = 2;

		public int[][] boss_;						// 行: [0] 生き物 id(-1 = なし)
		public int[] prizeItems_ = new int[0];		// [0] 賞品(パック済み) [1] 個数
		public int[] successScript_ = new int[0];	// 成功時のスクリプト: [0] 遅延イベント id [1] 待ち

		// 表(quest.txt)の列: 状態 トリガ pid 賞品(パック済み) 個数 成功時のスクリプト("-" = なし)
		public QuestData (int id, string[] row) : base (id, row)
		{
			prizeItems_ = new[] { Int (row [3]), Int (row [4]) };
			successScript_ = row [5] == "-" ? new int[0] : System.Array.ConvertAll (row [5].Split (','), Int);
		}
	}
}
