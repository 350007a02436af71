// Stand-in for the Android plugin class bririlin.android.plugin.BririlinPlugin (the framework's own plugin): the Play
// install referrer the app was installed with (none unless the host sets one).
namespace UnityEngine.AndroidPlugins
{
	[JavaClass("bririlin.android.plugin.BririlinPlugin")]
	public partial class BririlinPlugin
	{
		/// <summary>The referrer string of the install (null: installed without one).</summary>
		public static string InstallReferrer;

		public static string getInstallReferrer()
		{
			return InstallReferrer;
		}
	}
}
