// Stand-in for the Android plugin class kfw.panel.MainPanel (the device's text input dialog): show opens the dialog with
// its label and default text and waits until the user answers, which the host (example/ or a test) does with
// Input.QueueTypedText: the typed text, cut to the panel's maximum length, or null when cancelled.
using System.Threading;

namespace UnityEngine.AndroidPlugins
{
	[JavaClass("kfw.panel.MainPanel")]
	public class MainPanel
	{
		public static string show(string label, string text, int maxLength, int mode, string itemName)
		{
			string typed;
			while (!Input.TryTakeTypedText(out typed)) {
				Thread.Sleep(10);
			}
			if (typed != null && maxLength > 0 && typed.Length > maxLength) {
				typed = typed.Substring(0, maxLength);
			}
			return typed;
		}
	}
}
