namespace form
{
	/// <summary>
	/// ネットランキング
	/// </summary>
	public class RankForm : MyFormBase
	{
		public const int FORMID_RANK = 4;

		public RankForm() : base(FORMID_RANK)
		{
		}
	}
}
