using bririlin.unity.util;

namespace data {

	// キャラクター。表(character.txt)の列: 状態 トリガ pid 名前 タイプ グループ 仕様 装備スキル
	public class Character : BaseData {
		public const int STATE_MEMBER = 2;		// チームのメンバー
		public const long GROUP_STUDENT = 0x01;
		public const int UPLOAD_CODE = 1;		// アップロードするチーム情報の形式

		public string name_ = "";
		public int type_;
		public int groupBits_;
		public int head_;
		public int job_;
		public int spec_ = -1;					// IDataSpec のビット
		public long exp_;
		public int level_ = 1;
		public int skillLevelMax_ = 1;
		public int[] equipSkill_ = { -1, -1, -1 };
		public int bodyEmbelm_ = -1;
		public int wingEmbelm_ = -1;
		public string belongTeam_;
		public int belongTeamId_;

		public Character (int id)
		{
			id_ = id;
		}

		public Character (int id, string[] row) : base (id, row)
		{
			name_ = row [3];
			type_ = Int (row [4]);
			groupBits_ = Int (row [5]);
			spec_ = Int (row [6]);
			equipSkill_ [0] = Int (row [7]);
		}

		public override void Serialize (java.io.OutputStream @out)
		{
			base.Serialize (@out);
			StreamUtil.WriteString (@out, name_);
			StreamUtil.WriteLong (@out, exp_);
			StreamUtil.WriteArray (@out, equipSkill_, 1);
			StreamUtil.WriteInt (@out, bodyEmbelm_);
			StreamUtil.WriteInt (@out, wingEmbelm_);
		}

		public override void Deserialize (java.io.InputStream @in)
		{
			base.Deserialize (@in);
			name_ = StreamUtil.ReadString (@in);
			exp_ = StreamUtil.ReadLong (@in);
			equipSkill_ = StreamUtil.ReadArray<int[]> (@in, 1);
			bodyEmbelm_ = StreamUtil.ReadInt (@in);
			wingEmbelm_ = StreamUtil.ReadInt (@in);
		}

		// アップロードされたチームのメンバー: "タイプ,顔,職業,経験値,名前"
		public void FromChallengeInfo (string info)
		{
			var v = info.Split (',', 5);
			type_ = Int (v [0]);
			head_ = Int (v [1]);
			job_ = Int (v [2]);
			exp_ = long.Parse (v [3]);
			name_ = v [4];
			DeserializeFinal ();
		}

		// 読み込み後: 経験値からレベルを出す
		public void DeserializeFinal ()
		{
			level_ = 1 + (int)System.Math.Clamp (exp_ / 100, 0, 98);
		}

		// スキルレベルの上限(10レベルごとに1)
		public void UpdateSkillLevelMax ()
		{
			skillLevelMax_ = 1 + level_ / 10;
		}
	}
}
