namespace system.billing
{
	/// <summary>
	/// 課金アイテム
	/// </summary>
	public class BillingItem
	{
		public readonly int id_;

		public BillingItem(int id)
		{
			id_ = id;
		}
	}
}
