namespace java.lang
{
	public partial class JThread
	{
		/// <summary>
		/// 割り込む (Sleep 中なら ThreadInterruptedException)
		/// </summary>
		public void Interrupt()
		{
			thread_.Interrupt();
		}
	}
}
