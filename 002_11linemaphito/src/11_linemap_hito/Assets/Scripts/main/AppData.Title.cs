using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace main {

	/// <summary>
	/// AppData: 描画、サウンド、ソフトキーの補助
	/// </summary>
	public partial class AppData {
		//--------------------------------------------------------------------------------
		// リソース
		//--------------------------------------------------------------------------------
		public ResourceManager resTitle_;		//!< タイトル
		public ResourceManager resCom_;			//!< 共通
		public ResourceManager resGame_;		//!< ゲーム
		public SoundManager resSound_;			//!< サウンド

		public java.util.Vector fighters_;		//!< 表示する機体 (game.Fighter)

		public bool reservedAllInit_;		//!< 次のゲーム開始の前に全て初期化する

		public form.GameForm frmGame_;
		public form.BootForm frmBoot_ = new form.BootForm ();

		//--------------------------------------------------------------------------------
		// サウンド
		//--------------------------------------------------------------------------------
		public const int SND_BGM	= 0;		//!< BGMのチャンネル
		public const int SND_SE		= 1;		//!< SEのチャンネル

		public const int BGM_QUIET	= -1;		//!< 無音
		public const int BGM_LOGO	= 0;
		public const int BGM_TITLE	= 1;

		private const int SE_BASE	= 8;		//!< resSound_ の SE の先頭

		//--------------------------------------------------------------------------------
		// ソフトラベル
		//--------------------------------------------------------------------------------
		public static readonly string[] softLabels_ = {
			"",				//  0
			"決定",			//  1
			"終了",			//  2
			"戻る",			//  3
			"選択",			//  4
			"次へ",			//  5
			"閉じる",		//  6
			"はい",			//  7
			"いいえ",		//  8
			"メニュー",		//  9
			"ヘルプ",		// 10
			"サイト",		// 11
			"",				// 12
			"",				// 13
			"",				// 14
			"",				// 15
			"",				// 16
			"",				// 17
			"",				// 18
			"",				// 19
			"",				// 20
			"",				// 21
			"",				// 22
			"",				// 23
			"",				// 24
			"",				// 25
			"",				// 26
			"",				// 27
			"",				// 28
			"",				// 29
			"",				// 30
			"",				// 31
			"",				// 32
			"名前変更",		// 33
		};

		//--------------------------------------------------------------------------------
		// 描画
		//--------------------------------------------------------------------------------
		public const int ARC_NORMAL = 4;	//!< FillArcRect の角の半径

		public static readonly int COLOR_RULED_LINE		= Graphics.GetColorOfRGB (180, 180, 160);
		public static readonly int COLOR_LINE			= Graphics.GetColorOfRGB (120, 120, 100);
		public static readonly int COLOR_SELECT_BG		= Graphics.GetColorOfRGB (60, 100, 200);
		public static readonly int COLOR_SELECT_TEXT	= Graphics.GetColorOfRGB (255, 255, 255);

		private readonly List<KeyValuePair<int, Action<Graphics>>>[] zsort_ = {
			new List<KeyValuePair<int, Action<Graphics>>> (),
			new List<KeyValuePair<int, Action<Graphics>>> (),
		};

		private const int VAPOUR_LIFE = 20;
		private readonly List<float[]> vapours_ = new List<float[]> ();	// x, h, 残り

		/// <summary>
		/// BGMを鳴らす (BGM_QUIET で止める)
		/// </summary>
		public void PlayBgm (int bgm)
		{
			lock (this) {
				resSound_.Stop (SND_BGM);
				if (bgm != BGM_QUIET) {
					resSound_.Play (SND_BGM, bgm);
				}
			}
		}

		/// <summary>
		/// 効果音を鳴らす
		/// </summary>
		public void PlaySe (int se)
		{
			resSound_.Stop (SND_SE);
			resSound_.Play (SND_SE, SE_BASE + se);
		}

		/// <summary>
		/// そのラベルが表示されているソフトキーがこのフレームで押されたか
		/// </summary>
		public bool IsPushSoftLabel (int label)
		{
			return IsPushSoftLabel (label, 0);
		}

		/// <summary>
		/// そのラベルのソフトキー、またはキーが押されたか
		/// </summary>
		public bool IsPushSoftLabel (int label, int key)
		{
			Canvas canvas = Canvas.GetInstance ();
			if (key != 0 && canvas.CheckKeyPulse (key)) {
				return true;
			}
			string text = Language.TranslateSoftLabel (softLabels_ [label]);
			if (text == null || text.Length == 0) {
				return false;
			}
			if (canvas.CheckKeyPulse (Canvas.KEY_SOFT1) && text == canvas.GetSoftLabel (0)) {
				return true;
			}
			return canvas.CheckKeyPulse (Canvas.KEY_SOFT2) && text == canvas.GetSoftLabel (1);
		}

		public static int RoundFloat (float f)
		{
			return (int)Math.Floor (f + 0.5F);
		}

		/// <summary>
		/// from から to を count 等分した index 番目の範囲
		/// </summary>
		public int[] GetEvenlyDivisionArea (int from, int to, int gap, int index, int count)
		{
			int once = (to - from - gap * (count - 1)) / count;
			int start = from + index * (once + gap);
			return new int[] { start, start + once };
		}

		/// <summary>
		/// 角の丸い四角を今の色で塗る
		/// </summary>
		/// <param name="arc">角の半径</param>
		public void FillArcRect (Graphics g, int x, int y, int w, int h, int arc)
		{
			int r = Math.Min (arc, Math.Min (w, h) / 2);
			for (int i = 0; i < r; i++) {
				float d = r - i - 0.5F;
				int inset = r - (int)Math.Round (Math.Sqrt (r * r - d * d));
				g.FillRect (x + inset, y + i, w - inset * 2, 1);
				g.FillRect (x + inset, y + h - 1 - i, w - inset * 2, 1);
			}
			g.FillRect (x, y + r, w, h - r * 2);
		}

		/// <summary>
		/// NEWマーク
		/// </summary>
		public void DrawNew (Graphics g, int x, int y, int anchor, float scale)
		{
			g.PushMatrix (Matrix.ScaleTemporary (scale, scale, 0F, 0F));
			g.SetColor (255, 255, 255);
			g.DrawStringBold ("NEW", x, y, Graphics.GetColorOfRGB (255, 0, 0), anchor);
			g.PopMatrix ();
		}

		/// <summary>
		/// 通信中の表示
		/// </summary>
		public void DrawConnecting (Graphics g, int cx, int cy)
		{
			string text = Language.LT ("通信中");
			int w = g.StringWidth (text + "...") + 16;
			int h = g.GetFont ().GetHeight () + 10;
			g.SetColor (0, 0, 0);
			FillArcRect (g, cx - w / 2, cy - h / 2, w, h, ARC_NORMAL);
			g.SetColor (255, 255, 255);
			g.DrawString (text + "...".Substring (0, (int)(java.lang.JSystem.CurrentTimeMillis () / 300 % 4)), cx - w / 2 + 8, cy - h / 2 + 5);
		}

		/// <summary>
		/// コマンド (文字の幅に合わせる)
		/// </summary>
		/// <returns>x, y, w, h</returns>
		public int[] DrawCommand (Graphics g, string s, int x, int y, int anchor, bool active, int margin, bool cursor, bririlin.unity.form.FormBase form, int loopCounter)
		{
			return DrawCommand (g, s, x, y, g.StringWidth (s) + margin * 2, anchor, active, cursor, form, loopCounter);
		}

		/// <summary>
		/// コマンド (幅を指定)
		/// </summary>
		/// <returns>x, y, w, h</returns>
		public int[] DrawCommand (Graphics g, string s, int x, int y, int w, int anchor, bool active, bool cursor, bririlin.unity.form.FormBase form, int loopCounter)
		{
			int h = g.GetFont ().GetHeight () + 6;
			int left = x;
			if ((anchor & Graphics.HCENTER) != 0) {
				left = x - w / 2;
			} else if ((anchor & Graphics.RIGHT) != 0) {
				left = x - w;
			}
			g.SetColor (active ? Graphics.GetColorOfRGB (40, 40, 40) : Graphics.GetColorOfRGB (140, 140, 140));
			FillArcRect (g, left, y, w, h, 3);
			if (cursor) {
				g.SetColor (loopCounter / 4 % 2 == 0 ? COLOR_SELECT_BG : COLOR_SELECT_TEXT);
				g.DrawRect2 (left, y, w, h);
			}
			g.SetColor (255, 255, 255);
			g.DrawString (s, left + w / 2, y + 3, Graphics.HCENTER);
			return new int[] { left, y, w, h };
		}

		/// <summary>
		/// 全て初期化する
		/// </summary>
		public void AllInit ()
		{
			reservedAllInit_ = false;
			save_ = null;
			NewData ();
		}

		/// <summary>
		/// 画像の要る機体を、この機体たちの機体データにする
		/// </summary>
		public void UpdateAirplaneImages (java.util.Vector fighters, bool force)
		{
			SortedSet<int> ids = new SortedSet<int> ();
			for (int i = 0; i < fighters.Size (); i++) {
				ids.Add (((game.Fighter)fighters.ElementAt (i)).airplane_.dataId_);
			}
			if (force || !ids.SetEquals (airplaneImages_)) {
				airplaneImages_ = new List<int> (ids).ToArray ();
			}
		}

		//--------------------------------------------------------------------------------
		// 人
		//--------------------------------------------------------------------------------
		private const int SEB_BODY = 0;		// resGame_: 動きごとの人の絵

		/// <summary>
		/// 動きの今のコマ (コマ数は resGame_ の絵による)
		/// </summary>
		public int GetBodyFrame (int motion, int counter)
		{
			int n = resGame_.seb [SEB_BODY + motion].GetMaxFrame ();
			return ((counter / 8) % n + n) % n;
		}

		/// <summary>
		/// 小さい人 (足元が x, y)
		/// </summary>
		public void DrawHuman (Graphics g, int x, int y, int motion, int frame, data.Character c, int dx, int dy, int anchor)
		{
			resGame_.DrawSebAnchor (g, x + dx, y + dy, SEB_BODY + motion, frame, anchor == -1 ? ResourceManager.HCENTER | ResourceManager.BOTTOM : anchor);
		}

		/// <summary>
		/// 大きい人 (足元が x, y)
		/// </summary>
		public void DrawChara (Graphics g, int x, int y, int motion, int frame, data.Character c, int dx, int dy, int anchor)
		{
			g.PushMatrix (Matrix.ScaleTemporary (2F, 2F, 0F, 0F));
			DrawHuman (g, x, y, motion, frame, c, dx, dy, anchor);
			g.PopMatrix ();
		}

		/// <summary>
		/// 枠のある箱
		/// </summary>
		public void DrawBox (Graphics g, int left, int top, int right, int bottom)
		{
			int color = g.GetColor ();
			g.SetColor (COLOR_LINE);
			g.FillRect (left, top, right - left, bottom - top);
			g.SetColor (255, 255, 255);
			g.FillRect (left + 1, top + 1, right - left - 2, bottom - top - 2);
			g.SetColor (color);
		}

		/// <summary>
		/// 数字の絵 (resCom_ の seb のコマ0〜9、45 があればマイナス)
		/// </summary>
		public void DrawNumImage (Graphics g, int seb, long value, int x, int y, int padding, int anchor)
		{
			SpriteSet s = resCom_.seb [seb];
			int[] size = s.GetSprite (0, 0);
			string digits = Math.Abs (value).ToString (System.Globalization.CultureInfo.InvariantCulture);
			int count = digits.Length + (value < 0 ? 1 : 0);
			int length = count * (size [data.SpriteManager.W] + padding) - padding;
			if ((anchor & ResourceManager.HCENTER) != 0) {
				x -= length / 2;
			} else if ((anchor & ResourceManager.RIGHT) != 0) {
				x -= length;
			}
			if ((anchor & ResourceManager.VCENTER) != 0) {
				y -= size [data.SpriteManager.H] / 2;
			} else if ((anchor & ResourceManager.BOTTOM) != 0) {
				y -= size [data.SpriteManager.H];
			}
			if (value < 0) {
				if (45 < s.GetMaxFrame ()) {
					s.DrawFrame (g, x, y, resCom_.img, 45, -1);
				} else {
					g.DrawString ("-", x, y, Graphics.LEFT | Graphics.TOP);
				}
				x += size [data.SpriteManager.W] + padding;
			}
			foreach (char d in digits) {
				s.DrawFrame (g, x, y, resCom_.img, d - '0', -1);
				x += size [data.SpriteManager.W] + padding;
			}
		}

		//--------------------------------------------------------------------------------
		// Zソート
		//--------------------------------------------------------------------------------
		public void ClearZSortObjects (int layer)
		{
			zsort_ [layer].Clear ();
		}

		/// <summary>
		/// Zソートで描くものを加える (z の小さい順に描く)
		/// </summary>
		public void AddZSortObject (int layer, int z, Action<Graphics> draw)
		{
			zsort_ [layer].Add (new KeyValuePair<int, Action<Graphics>> (z, draw));
		}

		public void Zsort (int layer)
		{
			List<KeyValuePair<int, Action<Graphics>>> list = zsort_ [layer];
			KeyValuePair<int, Action<Graphics>>[] sorted = list.ToArray ();
			// 同じzは加えた順
			int[] order = new int[sorted.Length];
			for (int i = 0; i < order.Length; i++) order [i] = i;
			Array.Sort (order, (a, b) => sorted [a].Key != sorted [b].Key ? sorted [a].Key.CompareTo (sorted [b].Key) : a.CompareTo (b));
			list.Clear ();
			foreach (int i in order) list.Add (sorted [i]);
		}

		/// <param name="clear">描いた後に消す</param>
		public void DrawZSortObjects (Graphics g, int layer, bool clear)
		{
			foreach (KeyValuePair<int, Action<Graphics>> o in zsort_ [layer]) {
				o.Value (g);
			}
			if (clear) {
				zsort_ [layer].Clear ();
			}
		}

		//--------------------------------------------------------------------------------
		// 飛行機雲
		//--------------------------------------------------------------------------------
		public void AddVapour (float x, float h)
		{
			vapours_.Add (new float[] { x, h, VAPOUR_LIFE });
		}

		public void UpdateVapour ()
		{
			for (int i = vapours_.Count - 1; i >= 0; i--) {
				vapours_ [i] [2]--;
				if (vapours_ [i] [2] <= 0) {
					vapours_.RemoveAt (i);
				}
			}
		}

		/// <param name="viewport">null: 画面全体</param>
		public void RenderVapour (object viewport, int offsetX, int baseY)
		{
			foreach (float[] v in vapours_.ToArray ()) {
				int x = (int)v [0] + offsetX;
				int y = baseY - (int)v [1];
				int alpha = (int)(v [2] * 255 / VAPOUR_LIFE);
				AddZSortObject (0, y - 1, (g) => {
					g.SetRenderMode (Graphics.MODE_ALPHABLEND, alpha, 255 - alpha);
					g.SetColor (255, 255, 255);
					g.FillRect (x - 1, y - 1, 3, 2);
					g.SetRenderMode ();
				});
			}
		}
	}
}
