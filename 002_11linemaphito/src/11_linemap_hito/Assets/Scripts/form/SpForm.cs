namespace form
{
	/// <summary>
	/// #長押しで開くフォーム
	/// </summary>
	public class SpForm : MyFormBase
	{
		public const int FORMID_SP = 5;

		public SpForm() : base(FORMID_SP)
		{
		}
	}
}
