namespace system.billing.ui
{
	/// <summary>
	/// 課金の処理
	/// </summary>
	public class ApplyTask
	{
	}
}
