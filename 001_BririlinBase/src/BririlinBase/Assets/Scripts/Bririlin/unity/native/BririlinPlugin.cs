using System;
using UnityEngine;

namespace bririlin.unity.native
{
	/// <summary>
	/// フレームワークのAndroidプラグイン
	/// </summary>
	public static class BririlinPlugin
	{
		/// <summary>
		/// インストールリファラ (Androidプラグインのときのみ、それ以外は def)
		/// </summary>
		public static string GetInstallReferrer(string def)
		{
			if (bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
			   && bririlin.common.cfg.Config.UNITY_EDITOR == false) {
				using (AndroidJavaClass plugin = new AndroidJavaClass("bririlin.android.plugin.BririlinPlugin")) {
					string referrer = plugin.CallStatic<string>("getInstallReferrer");
					return referrer ?? def;
				}
			}
			return def;
		}

		/// <summary>
		/// 端末の設定に残したデータ (Androidプラグインのときのみ、無ければ null)
		/// </summary>
		public static byte[] GetPreference(string key)
		{
			if (bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
			   && bririlin.common.cfg.Config.UNITY_EDITOR == false) {
				using (AndroidJavaClass plugin = new AndroidJavaClass("bririlin.android.plugin.BririlinPlugin")) {
					string value = plugin.CallStatic<string>("getPreference", key);
					return value == null ? null : Convert.FromBase64String(value);
				}
			}
			return null;
		}

		/// <summary>
		/// 端末のメッセージダイアログを表示する (Androidプラグインのときのみ)
		/// </summary>
		public static void ShowDialog(string title, string text)
		{
			if (bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
			   && bririlin.common.cfg.Config.UNITY_EDITOR == false) {
				using (AndroidJavaClass plugin = new AndroidJavaClass("bririlin.android.plugin.BririlinPlugin")) {
					plugin.CallStatic("showDialog", title, text);
				}
			}
		}
	}
}
