using UnityEngine;

namespace bririlin.unity.native
{
	/// <summary>
	/// フレームワークのAndroidプラグイン
	/// </summary>
	public static partial class BririlinPlugin
	{
		/// <summary>
		/// インストールリファラ (Androidプラグインのときのみ、それ以外は def)
		/// </summary>
		public static string GetInstallReferrer(string def)
		{
			if (bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
			   && bririlin.common.cfg.Config.UNITY_EDITOR == false) {
				string referrer = new AndroidJavaClass("bririlin.android.plugin.BririlinPlugin").CallStatic<string>("getInstallReferrer");
				return referrer ?? def;
			}
			return def;
		}
	}
}
