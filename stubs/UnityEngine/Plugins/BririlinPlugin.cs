// Stand-in for the Android plugin class bririlin.android.plugin.BririlinPlugin (the framework's own plugin): the Play
// install referrer the app was installed with (none unless the host sets one); the device's shared preferences that
// the plugin reads (kept in the PlayerPrefs file of the data folder under "pref.<key>", base64); the device's message
// dialogs, kept as "title: text" in the order shown, for the host's screen print and the tests.
using System.Collections.Generic;

namespace UnityEngine.AndroidPlugins
{
	[JavaClass("bririlin.android.plugin.BririlinPlugin")]
	public class BririlinPlugin
	{
		private static readonly object lock_ = new object();
		private static readonly List<string> dialogs_ = new List<string>();

		/// <summary>The referrer string of the install (null: installed without one).</summary>
		public static string InstallReferrer;

		public static string getInstallReferrer()
		{
			return InstallReferrer;
		}

		/// <summary>The preference's value (null: none).</summary>
		public static string getPreference(string key)
		{
			return PlayerPrefs.GetString("pref." + key, null);
		}

		public static void showDialog(string title, string text)
		{
			lock (lock_) {
				dialogs_.Add(title + ": " + text);
			}
		}

		/// <summary>The dialogs shown so far, oldest first.</summary>
		public static string[] Dialogs()
		{
			lock (lock_) {
				return dialogs_.ToArray();
			}
		}
	}
}
