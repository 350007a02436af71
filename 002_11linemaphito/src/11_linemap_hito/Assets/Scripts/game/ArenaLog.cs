using bririlin.unity.util;

namespace game {

	// 闘技場の記録。相手チームは情報文字列("<チーム>|<メンバー>|<メンバー>..."、メンバーは Character.FromChallengeInfo の形)で持つ
	public class ArenaLog : IStreamObject {
		public string info_ = "";
		public string teamName_ = "";
		public int teamId_;
		public data.Character[] members_;

		// 情報文字列からメンバーを作る
		public void UnpackInfo ()
		{
			members_ = MakeMembers (info_, teamName_, teamId_);
		}

		public static data.Character[] MakeMembers (string sInfo, string teamName, int teamId)
		{
			var parts = sInfo.Split ('|');
			var members = new data.Character[System.Math.Max (parts.Length - 1, 0)];
			for (int i = 0; i < members.Length; ++i) {
				members [i] = new data.Character (-1);
				members [i].FromChallengeInfo (parts [i + 1]);
				members [i].belongTeam_ = teamName;
				members [i].belongTeamId_ = teamId;
			}
			return members;
		}

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteString (@out, info_);
			StreamUtil.WriteString (@out, teamName_);
			StreamUtil.WriteInt (@out, teamId_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			info_ = StreamUtil.ReadString (@in);
			teamName_ = StreamUtil.ReadString (@in);
			teamId_ = StreamUtil.ReadInt (@in);
		}
	}
}
