using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using main;

namespace form
{
	/// <summary>
	/// SubForm: ダイアログ、会話、はじめから、デバッグ時間
	/// </summary>
	public partial class SubForm
	{
		public const int FORMID_SUB	= 2;

		private const int DBG_TIME_MAX = 9999;

		public int result_ = MyDialog.NONE;		//!< 選ばれたボタン (NONE: キャンセル)
		public int dialogId_ = -1;				//!< 呼び出し元の識別子

		/// <summary>
		/// アニメーション用のオブジェクト
		/// </summary>
		public class MyObjectManager
		{
		}

		public SubForm(int type) : base(FORMID_SUB)
		{
			type_ = type;
		}

		public static SubForm MakeDialog(string text)
		{
			return MakeDialog(text, LT("OK"));
		}

		public static SubForm MakeDialog(string text, string buttons)
		{
			return MakeDialog(text, buttons, MyDialog.BUTTON_POSITIVE);
		}

		/// <summary>
		/// メッセージダイアログ
		/// </summary>
		/// <param name="buttons">タブ区切りのボタン</param>
		/// <param name="select">最初に選ばれているボタン</param>
		public static SubForm MakeDialog(string text, string buttons, int select)
		{
			SubForm f = new SubForm(TYPE_DIALOG);
			f.text_ = text;
			f.selectButtons_ = buttons.Split('\t');
			f.select_ = select;
			return f;
		}

		/// <summary>
		/// 会話ウィンドウ
		/// </summary>
		public static SubForm MakeTalkForm(int talkType, string text, string name)
		{
			SubForm f = new SubForm(TYPE_TALK);
			f.talkType_ = talkType;
			f.text_ = text;
			f.talkArg_ = name;
			return f;
		}

		/// <summary>
		/// スプライトのボタン
		/// </summary>
		/// <param name="state">スプライトのフレーム (押されている時は+1)</param>
		/// <returns>x, y, w, h</returns>
		public static int[] DrawButton(Graphics g, string label, int x, int y, SpriteSet seb, int state, int width, bool pressed, int anchor)
		{
			if (DrawButton_Result == null)
			{
				DrawButton_Result = new int[4];
			}
			AppData apdat = AppData.GetInstance();
			int frame = state + (pressed ? 1 : 0);
			int h = seb.GetSprite(frame, 0)[data.SpriteManager.H];
			int left = x;
			if ((anchor & TextLayout.H_CENTER) != 0)
			{
				left = x - width / 2;
			}
			seb.DrawFrame(g, left + width / 2, y + h / 2, apdat.resCom_.img, frame, -1);
			TextLayout.Draw(g, label, (float)left, (float)y, (float)width, (float)h, Graphics.GetColorOfRGB(255, 255, 255), TextLayout.H_CENTER, TextLayout.V_CENTER);
			DrawButton_Result[0] = left;
			DrawButton_Result[1] = y;
			DrawButton_Result[2] = width;
			DrawButton_Result[3] = h;
			return DrawButton_Result;
		}

		/// <summary>
		/// 240x240の設計座標を画面座標へ
		/// </summary>
		public static int LX(int x)
		{
			return x + (MyApp.CRYSTAL_WIDTH - 240) / 2;
		}

		public static int LY(int y)
		{
			return y + (MyApp.CRYSTAL_HEIGHT - 240) / 2;
		}

		public static int LW(int w)
		{
			return w;
		}

		public static int LH(int h)
		{
			return h;
		}

		public override bool Init()
		{
			base.Init();
			frame_ = 0;
			result_ = MyDialog.NONE;
			if (type_ == TYPE_CREATE_PC)
			{
				// 主人公の候補
				int n = 0;
				for (int i = 0; i < apdat_.characters_.Length; i++)
				{
					if (apdat_.characters_[i] != null && apdat_.characters_[i].type_ == data.CharacterData.TYPE_RARWA) n++;
				}
				list1_ = new int[n];
				n = 0;
				for (int i = 0; i < apdat_.characters_.Length; i++)
				{
					if (apdat_.characters_[i] != null && apdat_.characters_[i].type_ == data.CharacterData.TYPE_RARWA) list1_[n++] = i;
				}
				select_ = 0;
				chara_ = null;
			}
			else if (type_ == TYPE_DEBUG_TIMEADVANCE)
			{
				value1_ = 0;
			}
			else if (selectButtons_ == null)
			{
				selectButtons_ = new string[] { LT("OK") };
				select_ = 0;
			}
			SetSoftLabel(0, IsCancelable() ? Icon.LT_BACK : 0);
			return true;
		}

		private bool IsCancelable()
		{
			return type_ == TYPE_CREATE_PC || type_ == TYPE_DEBUG_TIMEADVANCE;
		}

		public override bool Update()
		{
			base.Update();
			frame_++;
			loopCounter_++;
			if (!Active())
			{
				return true;
			}
			if (IsCancelable() && apdat_.IsPushSoftLabel(Icon.LT_BACK))
			{
				result_ = MyDialog.NONE;
				return Pop();
			}

			int count = Count();
			if (type_ == TYPE_DEBUG_TIMEADVANCE)
			{
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP) && value1_ < DBG_TIME_MAX) value1_++;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) && value1_ > 0) value1_--;
			}
			else if (count > 0)
			{
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT) || canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					select_ = (select_ - 1 + count) % count;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT) || canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					select_ = (select_ + 1) % count;
				}
			}
			if (canvas_.CheckKeyPulse(Canvas.KEY_OK))
			{
				return Decide();
			}
			return true;
		}

		/// <summary>
		/// 選べる項目の数
		/// </summary>
		private int Count()
		{
			if (type_ == TYPE_CREATE_PC)
			{
				return list1_.Length;
			}
			if (type_ == TYPE_DIALOG)
			{
				return selectButtons_.Length;
			}
			return 0;
		}

		/// <summary>
		/// 決定
		/// </summary>
		private bool Decide()
		{
			if (type_ == TYPE_CREATE_PC)
			{
				if (list1_.Length == 0)
				{
					return true;
				}
				chara_ = apdat_.characters_[list1_[select_]];
				result_ = MyDialog.POSITIVE;
			}
			else if (type_ == TYPE_DIALOG)
			{
				result_ = select_;
			}
			else
			{
				result_ = MyDialog.POSITIVE;
			}
			return Pop();
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.PushOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
			try
			{
				if (type_ == TYPE_CREATE_PC)
				{
					int[] c = DrawWindow(g, 200, 60 + list1_.Length * 16, LT("はじめから"), BLACK_ARCBORDER_ARCTITLE | TITLE_HCENTER, 4, 4, BORDER_WHITE);
					TextLayout.Draw(g, LT("主人公を選んでください"), (float)c[X1], (float)c[Y2], (float)c[X3], 16F, Graphics.GetColorOfRGB(0, 0, 0), TextLayout.H_CENTER, TextLayout.V_CENTER);
					for (int i = 0; i < list1_.Length; i++)
					{
						int y = c[Y2] + 20 + i * 16;
						if (i == select_)
						{
							g.SetColor(AppData.COLOR_SELECT_BG);
							g.FillRect(c[X1], y, c[X3], 15);
						}
						g.SetColor(i == select_ ? AppData.COLOR_SELECT_TEXT : Graphics.GetColorOfRGB(0, 0, 0));
						g.DrawString(apdat_.characters_[list1_[i]].name_, c[X1] + c[X3] / 2, y + 1, Graphics.HCENTER);
						surface.GameView.AddTouch(g, FormBase.COMMAND, c[X1], y, c[X3], 15, SUB_MENU | i);
					}
				}
				else if (type_ == TYPE_DEBUG_TIMEADVANCE)
				{
					int[] c = DrawWindow(g, 200, 80, LT("時間を進める"), BLACK_ARCBORDER_ARCTITLE | TITLE_HCENTER, 4, 4, BORDER_WHITE);
					TextLayout.Draw(g, LT("<0>時間", JString.ValueOf(value1_)), (float)c[X1], (float)c[Y2], (float)c[X3], (float)(c[Y5] - c[Y2]), Graphics.GetColorOfRGB(0, 0, 0), TextLayout.H_CENTER, TextLayout.V_CENTER);
				}
				else
				{
					int h = 60 + (type_ == TYPE_TALK && talkArg_ != null && talkArg_.Length > 0 ? 16 : 0);
					int[] c = DrawWindow(g, 220, h + 40, type_ == TYPE_TALK ? talkArg_ : null, BLACK_ARCBORDER_ARCTITLE, 4, 28, BORDER_WHITE);
					TextLayout.Draw(g, text_, (float)(c[X1] + 2), (float)c[Y2], (float)(c[X3] - 4), (float)(c[Y5] - c[Y2]), Graphics.GetColorOfRGB(0, 0, 0), TextLayout.H_CENTER, TextLayout.V_CENTER);
					int n = Count();
					for (int i = 0; i < n; i++)
					{
						int x = c[X1] + c[X3] * (2 * i + 1) / (2 * n);
						int[] pos = DrawCommand(g, selectButtons_[i], x, c[Y5] + 4, TextLayout.H_CENTER, true, 10, i == select_);
						surface.GameView.AddTouch(g, FormBase.COMMAND, pos[0], pos[1], pos[2], pos[3], SUB_MENU | i);
					}
				}
			}
			finally
			{
				g.PopOrigin();
			}
		}

		public override int GetTouchValue(int type, int index)
		{
			if ((type & 0xFFFF0000) == SUB_MENU)
			{
				return select_;
			}
			return base.GetTouchValue(type, index);
		}

		public override void SetTouchValue(int type, int value)
		{
			if ((type & 0xFFFF0000) == SUB_MENU)
			{
				select_ = value;
				return;
			}
			base.SetTouchValue(type, value);
		}

		public void Run()
		{
			// 別スレッドの処理 (この部分では処理は無い)
			th_ = null;
		}
	}
}
