/*
 * Static wrapper over the Java class plugin.WebBox. Each method forwards its arguments to the
 * same-named static Java method through the current app's RunOnUiThread. Create reports true once
 * the Java call has run, and Visible returns the Java side's boolean.
 */
using UnityEngine;
using bririlin.unity.ui;

namespace native {
	public static class WebBoxPlugin {
		
		private	static AndroidJavaClass WebBox 		= new AndroidJavaClass("plugin.WebBox");
		
		
		public static bool Create() {
			return (bool)IApplication.GetCurrentApp().RunOnUiThread(delegate {
				WebBox.CallStatic("create");
				return true;
			}, true);
		}
		public static void SetViewRect(int x, int y, int width, int height) {
			IApplication.GetCurrentApp().RunOnUiThread(delegate {
				WebBox.CallStatic("setViewRect", x, y, width, height);
			}, true);
		}
		public static void LoadUrl(string url) {
			IApplication.GetCurrentApp().RunOnUiThread(delegate {
				WebBox.CallStatic("loadUrl", url);
			}, true);
		}
		public static void Dispose() {
			IApplication.GetCurrentApp().RunOnUiThread(delegate {
				WebBox.CallStatic("dispose");
			}, true);
		}
		public static bool Visible() {
			return (bool)IApplication.GetCurrentApp().RunOnUiThread(delegate {
				return WebBox.CallStatic<bool>("visible");
			}, true);
		}
		public static void SetVisible(bool visible) {
			IApplication.GetCurrentApp().RunOnUiThread(delegate {
				WebBox.CallStatic("setVisible", visible);
			}, true);
		}
		
	}
}
