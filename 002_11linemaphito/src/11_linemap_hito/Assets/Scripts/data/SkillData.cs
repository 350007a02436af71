namespace data {

	// スキル。表(skill.txt)の列: 状態 トリガ pid 名前 種類(1 = 装備できる)
	public partial class SkillData : BaseData {
		public string name_;
		private int skillType_;

		public SkillData (int id, string[] row) : base (id, row)
		{
			name_ = row [3];
			skillType_ = Int (row [4]);
		}

		public int GetSkillType ()
		{
			return skillType_;
		}
	}
}
