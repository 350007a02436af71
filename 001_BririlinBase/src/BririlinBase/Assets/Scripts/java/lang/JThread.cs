using System.Threading;

namespace java.lang
{
	/// <summary>
	/// java.lang.Thread の移植 (バックグラウンドスレッドで動く)
	/// </summary>
	public partial class JThread
	{
		protected System.Threading.Thread thread_;

		public JThread(ThreadStart start)
		{
			thread_ = new System.Threading.Thread(start);
			thread_.IsBackground = true;
		}

		public void Start()
		{
			thread_.Start();
		}

		public static void Sleep(long millis)
		{
			System.Threading.Thread.Sleep((int)millis);
		}
	}
}
