using System.Collections.Generic;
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

		// 起動回数: アプリの起動ごとに作られる AppData が作られるときに数える
		internal int startCount_ = system.BririlinService.CountStart ();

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

		// イベントの会話 (ExecEvent): <0> は引数
		private static readonly Dictionary<int, string[]> EVENT_TALKS = new Dictionary<int, string[]> {
			{ 557, new string[] {
				"<co=255,0,0>注意</co><br>フレンドは<0>人まで登録できます。",
				"アプリを削除するとフレンドが全部消えて戻せなくなってしまいます。"
			} },
		};

		// イベントを実行する: その会話を順に見せる
		public void ExecEvent (int eventId, string arg)
		{
			var talks = EVENT_TALKS [eventId];
			var formMan = bririlin.unity.system.BririlinBase.GetInstance ().GetFormManager ();
			for (int i = talks.Length - 1; i >= 0; --i)
				formMan.Push (form.SubForm.MakeTalkForm (0, bririlin.unity.util.StringUtil.Replace (talks [i], arg), ""));
		}
	}
}
