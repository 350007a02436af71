using System;
using UnityEngine;

namespace bririlin.unity.native
{
	public static partial class BririlinPlugin
	{
		/// <summary>
		/// 端末の設定に残したデータ (Androidプラグインのときのみ、無ければ null)
		/// </summary>
		public static byte[] GetPreference(string key)
		{
			if (bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
			   && bririlin.common.cfg.Config.UNITY_EDITOR == false) {
				string value = new AndroidJavaClass("bririlin.android.plugin.BririlinPlugin").CallStatic<string>("getPreference", key);
				return value == null ? null : Convert.FromBase64String(value);
			}
			return null;
		}
	}
}
