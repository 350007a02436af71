using bririlin.unity.util;

namespace data {

	// マスターデータの1行。表の列 0..2 は初期状態, トリガ, pid。セーブされるのは状態
	public class BaseData {
		public const int STATE_HIDDEN = 0;
		public const int STATE_OPEN = 1;
		public const int TRIG_DISCOVER = 0x01;	// 条件なしで見つかる
		public const int TRIG_STOCK = 0x02;		// ストック品(図鑑・写真ポイントに数えない)
		public const int PID_CAMPAIGN = 1;		// キャンペーン品

		public int id_;
		public int pid_;
		public int state_;
		protected int initState_;
		protected int trig_;

		public BaseData ()
		{
		}

		public BaseData (int id, string[] row)
		{
			id_ = id;
			state_ = initState_ = Int (row [0]);
			trig_ = Int (row [1]);
			pid_ = Int (row [2]);
		}

		public bool Check (int trig)
		{
			return (trig_ & trig) != 0;
		}

		// 見つける(notify: 取得を知らせる)
		public void Find (bool notify)
		{
			if (state_ == STATE_HIDDEN)
				ChangeState (STATE_OPEN);
		}

		public void ChangeState (int state)
		{
			state_ = state;
		}

		public virtual void NewGame ()
		{
			state_ = initState_;
		}

		public virtual void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, state_);
		}

		public virtual void Deserialize (java.io.InputStream @in)
		{
			state_ = StreamUtil.ReadInt (@in);
		}

		public static int Int (string s)
		{
			return int.Parse (s);
		}
	}
}
