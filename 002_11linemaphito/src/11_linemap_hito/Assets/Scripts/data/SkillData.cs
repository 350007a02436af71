namespace data {

	// スキル。表(skill.txt)の列: 状態 トリガ pid 種類(1 = 装備できる)
	public class SkillData : BaseData {
		private int skillType_;

		public SkillData (int id, string[] row) : base (id, row)
		{
			skillType_ = Int (row [3]);
		}

		public int GetSkillType ()
		{
			return skillType_;
		}
	}
}
