// Stand-in for the Android plugin class plugin.WebBox (a web view laid over the game's screen): keeps the rect, the
// url and the visibility it is given, from create until dispose.
namespace UnityEngine.AndroidPlugins
{
	[JavaClass("plugin.WebBox")]
	public class WebBox
	{
		private static readonly object lock_ = new object();

		/// <summary>Whether a box exists (created and not disposed).</summary>
		public static bool Created { get; private set; }
		public static int[] Rect { get; private set; }
		public static string Url { get; private set; }
		private static bool visible_;

		public static void create()
		{
			lock (lock_) {
				Created = true;
				Rect = null;
				Url = null;
				visible_ = true;
			}
		}

		public static void setViewRect(int x, int y, int width, int height)
		{
			lock (lock_) {
				Rect = new int[] { x, y, width, height };
			}
		}

		public static void loadUrl(string url)
		{
			lock (lock_) {
				Url = url;
			}
		}

		public static void dispose()
		{
			lock (lock_) {
				Created = false;
				visible_ = false;
			}
		}

		public static bool visible()
		{
			lock (lock_) {
				return Created && visible_;
			}
		}

		public static void setVisible(bool visible)
		{
			lock (lock_) {
				visible_ = visible;
			}
		}
	}
}
