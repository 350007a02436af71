using bririlin.unity.system;

namespace bririlin.unity.form
{
	public partial class FormManager
	{
		/// <summary>
		/// 起動中のフォームマネージャ
		/// </summary>
		public static FormManager GetInstance()
		{
			return BririlinBase.GetInstance().GetFormManager();
		}

		/// <summary>
		/// スタックのフォームの数
		/// </summary>
		public int GetFormsNum()
		{
			return Forms().Count;
		}

		/// <summary>
		/// スタックの index 番目 (下から) のフォーム
		/// </summary>
		public FormBase GetForm(int index)
		{
			return Forms()[index];
		}
	}
}
