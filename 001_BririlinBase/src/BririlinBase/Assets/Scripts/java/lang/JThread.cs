using System;
using System.Threading;

namespace java.lang
{
	/// <summary>
	/// java.lang.Thread の移植 (バックグラウンドスレッドで動く)
	/// </summary>
	public class JThread
	{
		[ThreadStatic]
		private static JThread current_;

		protected System.Threading.Thread thread_;

		public JThread(ThreadStart start)
		{
			thread_ = new System.Threading.Thread(() => {
				current_ = this;
				try {
					start();
				} catch (ThreadInterruptedException) {
					// Interrupt で止められたスレッドはそこで終わる
				}
			});
			thread_.IsBackground = true;
		}

		public JThread(JRunnable runnable) : this(new ThreadStart(runnable.Run))
		{
		}

		private JThread(System.Threading.Thread thread)
		{
			thread_ = thread;
		}

		public void Start()
		{
			thread_.Start();
		}

		public static void Sleep(long millis)
		{
			System.Threading.Thread.Sleep((int)millis);
		}

		/// <summary>
		/// 実行中のスレッド (JThread で始めたものでなければ、そのスレッドを表す JThread)
		/// </summary>
		public static JThread CurrentThread()
		{
			if (current_ == null) {
				current_ = new JThread(System.Threading.Thread.CurrentThread);
			}
			return current_;
		}

		/// <summary>
		/// 割り込む (Sleep 中なら ThreadInterruptedException)
		/// </summary>
		public void Interrupt()
		{
			thread_.Interrupt();
		}
	}
}
