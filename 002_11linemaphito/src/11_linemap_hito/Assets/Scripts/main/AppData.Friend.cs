using system.friend;

namespace main {

	// AppData: フレンドとデータ移行の部分
	public partial class AppData {

		// データ移行の状態 (sysSave_.ints[SystemData.I_SHOW_MIGRATION])
		public const int MIG_NONE = 0;
		public const int MIG_START = 1;
		public const int MIG_READ = 2;

		// 紹介した人が1人起動したときのボーナス
		public const int FRIEND_INVITE_BONUS = 1000;

		// この端末のフレンド情報 (MyFriend.GetInstance)
		internal MyFriend myFriend_;

		public int GetFriendInviteBonus ()
		{
			return FRIEND_INVITE_BONUS;
		}

		// プレイ評価
		public long GetHighScore ()
		{
			return playPointHighScore_;
		}

		// システムデータとフレンドのデータを書く
		public override void Save ()
		{
			base.Save ();
			MyFriend.GetInstance ().Save ();
		}

		// サーバーに登録するチーム名: リーダーの機体と翼のワッペン "<w=番号>" + ニックネーム
		public string GetTeamName (string nickname)
		{
			var name = nickname;
			var leader = GetLeader ();
			if (leader != null) {
				if (leader.wingEmbelm_ != -1)
					name = "<w=" + leader.wingEmbelm_ + ">" + name;
				if (leader.bodyEmbelm_ != -1)
					name = "<w=" + leader.bodyEmbelm_ + ">" + name;
			}
			return name;
		}

		// 表示用: チーム名の前のワッペン (2つまで) を外す
		public string RemoveDoubleWappenPhotoGraph (string name)
		{
			for (int i = 0; i < 2 && name.StartsWith ("<w=") && name.IndexOf ('>') != -1; ++i)
				name = name.Substring (name.IndexOf ('>') + 1);
			return name;
		}
	}
}
