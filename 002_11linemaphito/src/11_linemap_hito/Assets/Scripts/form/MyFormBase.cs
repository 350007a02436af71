using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	/// <summary>
	/// ゲームのフォームの基底
	/// </summary>
	public class MyFormBase : bririlin.unity.form.FormBase, bririlin.unity.surface.TouchEventListener
	{
		// タッチ値の種別 (上位16bit)
		public const int TOUCH_LABEL	= 0;
		public const int SUB_MENU		= 0x20000;

		// DrawWindowの戻り値の添字
		public const int Y2	= 6;		//!< 内側の上
		public const int X2	= 7;		//!< 内側の右
		public const int Y5	= 8;		//!< 内側の下
		public const int X1	= 9;		//!< 内側の左
		public const int X3	= 10;		//!< 内側の幅

		// DrawWindowの形
		public const int TITLE_HCENTER				= 1;	//!< タイトルを中央に
		public const int BLACK_ARCBORDER_ARCTITLE	= 4;	//!< 黒い角丸の枠とタイトル

		// DrawWindowの枠
		public const int BORDER_WHITE	= 4;

		private const int TITLE_H		= 16;
		private const int FOOTER_H		= 19;	//!< 枠の下のコマンドの行

		public int popValue_;			//!< Pop(int) で下のフォームへ渡す値

		public SubForm dialog_;
		public int loopCounter_;
		public int draw_;

		// 共有のオブジェクト: 初めて使う時に引く (AppData が作られる途中で作られるフォームもある)
		private AppData apdat__;
		private bririlin.unity.form.FormManager formMan__;

		public MyFormBase(int id) : base(id)
		{
		}

		public AppData apdat_
		{
			get
			{
				if (apdat__ == null)
				{
					apdat__ = AppData.GetInstance();
				}
				return apdat__;
			}
		}

		public bririlin.unity.form.FormManager formMan_
		{
			get
			{
				if (formMan__ == null)
				{
					formMan__ = bririlin.unity.system.BririlinBase.GetInstance().GetFormManager();
				}
				return formMan__;
			}
		}

		public Canvas canvas_
		{
			get { return Canvas.GetInstance(); }
		}

		public surface.GameView view_
		{
			get { return surface.GameView.GetInstance(); }
		}

		public override bool Init()
		{
			// 積み直されたフォームは今のものを引き直す
			apdat__ = null;
			formMan__ = null;
			return base.Init();
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			draw_++;
		}

		/// <summary>
		/// 一番上のフォームか
		/// </summary>
		public bool Active()
		{
			return formMan_.GetTopForm() == this;
		}

		public static string LT(string text)
		{
			return Language.LT(text);
		}

		public static string LT(string text, string arg)
		{
			return Language.LT(text, arg);
		}

		/// <summary>
		/// 日本語以外の時だけ使う書式 (Graphics.DrawString の layout)
		/// </summary>
		public static string LF(string layout)
		{
			return Language.Japanese() ? null : layout;
		}

		public static bool Jp()
		{
			return Language.Japanese();
		}

		/// <summary>
		/// 3桁ごとにカンマ
		/// </summary>
		public static string Comma(long value)
		{
			return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 枠の下 (DrawWindow の Y5) に置くコマンドの y
		/// </summary>
		public int GetBoxFooterY(int bottom)
		{
			return bottom - FOOTER_H;
		}

		/// <summary>
		/// 値を残して閉じる
		/// </summary>
		public bool Pop(int value)
		{
			popValue_ = value;
			return Pop();
		}

		/// <summary>
		/// 数字を digits 桁の幅にする
		/// </summary>
		public static string Format(int value, int digits)
		{
			return StringUtil.FormatString(java.lang.JString.ValueOf(value), digits, ' ');
		}

		/// <summary>
		/// メッセージを表示する (dialog_ は変えない)
		/// </summary>
		public bool Push(string message)
		{
			return Push(SubForm.MakeDialog(message));
		}

		/// <summary>
		/// ボタン付きのメッセージを表示し dialog_ に覚える
		/// </summary>
		public bool Push(string message, string buttons)
		{
			dialog_ = SubForm.MakeDialog(message, buttons);
			return Push(dialog_);
		}

		public virtual void SetSoftLabel(int left, int right, int soft3 = -1, int soft4 = -1)
		{
			SetSoftLabel(AppData.softLabels_[left], AppData.softLabels_[right],
				(soft3 == -1) ? null : AppData.softLabels_[soft3],
				(soft4 == -1) ? null : AppData.softLabels_[soft4]);
		}

		/// <summary>
		/// タッチされた時. falseを返すと以降の処理をしない
		/// </summary>
		public virtual bool OnTouchEvent(bririlin.unity.surface.TouchEvent e)
		{
			return true;
		}

		public int[] DrawWindow(Graphics g, int w, int h, string title, int style, int top, int bottom, int border)
		{
			return DrawWindow(g, w, h, title, style, top, bottom, border, -1, -1);
		}

		/// <summary>
		/// 240x240の中央に枠を描く
		/// </summary>
		/// <returns>外枠と内側の座標 (Y1,X4,Y6,X0,幅,高さ,Y2,X2,Y5,X1,内幅,内高)</returns>
		public int[] DrawWindow(Graphics g, int w, int h, string title, int style, int top, int bottom, int border, int page, int pageCount)
		{
			int left = (240 - w) / 2;
			int y = (240 - h) / 2;
			bool arc = (style & BLACK_ARCBORDER_ARCTITLE) != 0;

			g.SetColor(0, 0, 0);
			if (arc)
			{
				apdat_.FillArcRect(g, left, y, w, h, AppData.ARC_NORMAL);
			}
			else
			{
				g.FillRect(left, y, w, h);
			}
			g.SetColor(border == BORDER_WHITE ? Graphics.GetColorOfRGB(255, 255, 255) : Graphics.GetColorOfRGB(230, 230, 210));
			if (arc)
			{
				apdat_.FillArcRect(g, left + 2, y + TITLE_H, w - 4, h - TITLE_H - 2, AppData.ARC_NORMAL);
			}
			else
			{
				g.FillRect(left + 2, y + TITLE_H, w - 4, h - TITLE_H - 2);
			}

			if (title != null)
			{
				g.SetColor(255, 255, 255);
				if ((style & TITLE_HCENTER) != 0)
				{
					TextLayout.Draw(g, title, (float)left, (float)(y + 2), (float)w, (float)(TITLE_H - 4), Graphics.GetColorOfRGB(255, 255, 255), TextLayout.H_CENTER, TextLayout.V_CENTER);
				}
				else
				{
					TextLayout.Draw(g, title, (float)(left + 6), (float)(y + 2), (float)(w - 12), (float)(TITLE_H - 4), Graphics.GetColorOfRGB(255, 255, 255), TextLayout.H_LEFT, TextLayout.V_CENTER);
				}
			}

			if (page >= 0 && pageCount > 0)
			{
				g.SetColor(0, 0, 0);
				g.DrawString((page + 1) + "/" + pageCount, left + w / 2, y + h - bottom + 2, Graphics.HCENTER);
			}

			int cl = left + 4;
			int cr = left + w - 4;
			int ct = y + TITLE_H + top;
			int cb = y + h - bottom;
			return new int[] { y, left + w, y + h, left, w, h, ct, cr, cb, cl, cr - cl, cb - ct };
		}

		public virtual int[] DrawCommand(Graphics g, string str, int x, int y, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, 0, active, 1, cursor);
		}

		public virtual int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, anchor, active, 1, cursor);
		}

		public virtual int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, this, loopCounter_);
		}

		public virtual int[] DrawCommand(Graphics g, string str, int x, int y, int w, int anchor, bool active, bool cursor)
		{
			return apdat_.DrawCommand(g, str, x, y, w, anchor, active, cursor, this, loopCounter_);
		}
	}
}
