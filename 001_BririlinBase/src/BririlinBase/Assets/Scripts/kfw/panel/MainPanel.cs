using UnityEngine;
using bririlin.unity.ui;
using bririlin.unity.native.util;
using Canvas = bririlin.unity.ui.Canvas;

namespace kfw.panel
{
	/// <summary>
	/// 文字入力パネル (端末の文字入力を開き、入力された文字列を返す)
	/// </summary>
	public class MainPanel
	{
		protected string label_;
		protected string text_;
		protected int maxLength_;
		protected int mode_;
		protected string itemName_;

		public MainPanel()
		{
		}

		public MainPanel(string label, string text, int maxLength, int mode, string itemName)
		{
			label_ = label;
			text_ = text;
			maxLength_ = maxLength;
			mode_ = mode;
			itemName_ = itemName;
		}

		/// <summary>
		/// 入力が終わるまで待ち、入力された文字列を返す (キャンセル時は null)
		/// </summary>
		public virtual string Show(Canvas canvas)
		{
			using (AndroidJavaClass panel = new AndroidJavaClass("kfw.panel.MainPanel"))
			{
				return AsyncThread.CallStatic(panel, "show", label_, text_, maxLength_, mode_, itemName_);
			}
		}

		/// <summary>
		/// 入力が終わるまで待ち、入力された文字列を onFinish に渡す (キャンセル時は null)
		/// </summary>
		public virtual void Show(Canvas canvas, OnFinishMethod onFinish)
		{
			onFinish(Show(canvas));
		}
	}
}
