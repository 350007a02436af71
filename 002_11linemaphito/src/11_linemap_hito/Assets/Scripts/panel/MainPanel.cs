/*
 * Thin subclass of kfw.panel.MainPanel. Its constructors pass a max length (14 when none is
 * given), 2 and null to the base, and both Show overloads simply forward to it.
 */
using kfw.panel;
using bririlin.unity.ui;

namespace panel {
	public class MainPanel : kfw.panel.MainPanel {
		public MainPanel() {
		}
		public MainPanel(string label, string defaultText) : base(label, defaultText, 14, 2, null) {
		}
		public MainPanel(string label, string defaultText, int maxLength) : base(label, defaultText, maxLength, 2, null) {
		}
		public override string Show(Canvas canvas) {
			return base.Show(canvas);
		}
		public override void Show(Canvas canvas, OnFinishMethod onFinishMethod) {
			base.Show(canvas, onFinishMethod);
		}
	}
}
