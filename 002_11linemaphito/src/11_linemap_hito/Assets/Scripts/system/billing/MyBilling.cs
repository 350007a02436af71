namespace system.billing
{
	/// <summary>
	/// 課金アイテムの一覧
	/// </summary>
	public class MyBilling
	{
		public const int I_FREE_EVERY_DAY	= 0;	//!< 毎日無料
		private const int I_MAX				= 1;

		private static MyBilling instance_;

		private readonly BillingItem[] items_ = new BillingItem[I_MAX];

		private MyBilling()
		{
			for (int i = 0; i < I_MAX; i++)
			{
				items_[i] = new BillingItem(i);
			}
		}

		public static MyBilling GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new MyBilling();
			}
			return instance_;
		}

		public BillingItem GetItem(int id)
		{
			return items_[id];
		}
	}
}
