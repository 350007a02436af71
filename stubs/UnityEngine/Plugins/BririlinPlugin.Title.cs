// Stand-in for the Android plugin class bririlin.android.plugin.BririlinPlugin: the device's shared preferences that
// the plugin reads (kept in the PlayerPrefs file of the data folder under "pref.<key>", base64).
namespace UnityEngine.AndroidPlugins
{
	public partial class BririlinPlugin
	{
		/// <summary>The preference's value (null: none).</summary>
		public static string getPreference(string key)
		{
			return PlayerPrefs.GetString("pref." + key, null);
		}
	}
}
