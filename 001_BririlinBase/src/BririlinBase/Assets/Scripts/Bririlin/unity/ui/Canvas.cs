using UnityEngine;
using bririlin.unity.surface;
using bririlin.unity.util;

namespace bririlin.unity.ui
{
	/// <summary>
	/// メインキャンバス: ソフトキーのラベル、キー (DoJa 式のビット)、下地の色、ソフトキーの表示、ブラウザ
	/// </summary>
	public class Canvas
	{
		public const int KEY_POUND = 1 << 11;
		public const int KEY_LEFT = 1 << 16;
		public const int KEY_UP = 1 << 17;
		public const int KEY_RIGHT = 1 << 18;
		public const int KEY_DOWN = 1 << 19;
		public const int KEY_OK = 1 << 20;
		public const int KEY_SOFT1 = 1 << 21;
		public const int KEY_SOFT2 = 1 << 22;
		public const int KEY_SUB = 1 << 25;

		/// <summary>画面の下端のソフトキーの帯の高さ (ゲーム座標)</summary>
		public const int SOFT_LABEL_HEIGHT = 16;

		/// <summary>押し続けて連打が始まるまでのフレーム数と、その間隔</summary>
		private const int REPEAT_DELAY = 8;
		private const int REPEAT_INTERVAL = 3;

		private static readonly KeyCode[] KEYCODES = {
			KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.Return,
			KeyCode.F1, KeyCode.F2, KeyCode.Hash, KeyCode.Menu,
		};
		private static readonly int[] KEYBITS = {
			KEY_LEFT, KEY_UP, KEY_RIGHT, KEY_DOWN, KEY_OK,
			KEY_SOFT1, KEY_SOFT2, KEY_POUND, KEY_SUB,
		};

		private int keyState_;
		private int keyPrev_;
		private int keyPulse_;
		private int keyRepeat_;
		private int keyHoldFrames_;
		/// <summary>DecideKeyState で使い切ったキー (離すまで効かない)</summary>
		private int keyDecided_;
		/// <summary>タッチが押しているキー: 押し続け / 1フレームだけ</summary>
		private int touchHold_;
		private int touchPulse_;

		private int background_ = Graphics.GetColorOfRGB(0, 0, 0);
		private readonly string[] shownSoftLabels_ = new string[4];

		private static Canvas instance_;

		/// <summary>ソフトキーのラベル (左, 右, 3, 4)、翻訳済み</summary>
		protected readonly string[] softLabels_ = new string[4];

		public Canvas()
		{
			instance_ = this;
		}

		public static Canvas GetInstance()
		{
			return instance_;
		}

		public void SetSoftLabel(string left, string right, string soft3, string soft4)
		{
			lock (softLabels_) {
				softLabels_[0] = Language.TranslateSoftLabel(left);
				softLabels_[1] = Language.TranslateSoftLabel(right);
				softLabels_[2] = Language.TranslateSoftLabel(soft3);
				softLabels_[3] = Language.TranslateSoftLabel(soft4);
			}
		}

		/// <summary>
		/// ソフトキーのラベル
		/// </summary>
		/// <param name="index">0:左 1:右 2:ソフト3 3:ソフト4</param>
		public string GetSoftLabel(int index)
		{
			lock (softLabels_) {
				return softLabels_[index];
			}
		}

		/// <summary>
		/// フレームの始めにキーの状態を読む
		/// </summary>
		public void UpdateKeys()
		{
			int state = touchHold_ | touchPulse_;
			touchPulse_ = 0;
			for (int i = 0; i < KEYCODES.Length; i++) {
				if (Input.GetKey(KEYCODES[i]) || Input.GetKeyDown(KEYCODES[i])) {
					state |= KEYBITS[i];
				}
			}
			keyDecided_ &= state;
			state &= ~keyDecided_;
			keyPulse_ = state & ~keyPrev_;
			if (state != 0 && state == keyPrev_) {
				keyHoldFrames_++;
			} else {
				keyHoldFrames_ = 0;
			}
			keyRepeat_ = keyPulse_;
			if (keyHoldFrames_ >= REPEAT_DELAY && (keyHoldFrames_ - REPEAT_DELAY) % REPEAT_INTERVAL == 0) {
				keyRepeat_ |= state;
			}
			keyPrev_ = state;
			keyState_ = state;
		}

		/// <summary>
		/// タッチでキーを押す (hold: 離すまで、そうでなければ次のフレームだけ)
		/// </summary>
		public void PressTouchKeys(int keys, bool hold)
		{
			if (hold) {
				touchHold_ |= keys;
			} else {
				touchPulse_ |= keys;
			}
		}

		public void ReleaseTouchKeys()
		{
			touchHold_ = 0;
		}

		public bool CheckKeyState(int key)
		{
			return (keyState_ & key) != 0;
		}

		public bool CheckKeyPulse(int key)
		{
			return (keyPulse_ & key) != 0;
		}

		public bool CheckKeyRepeat(int key)
		{
			return (keyRepeat_ & key) != 0;
		}

		public int GetKeypadState()
		{
			return keyState_;
		}

		/// <summary>
		/// いま押されているキーを使い切る (離して押し直すまで効かない)
		/// </summary>
		public void DecideKeyState()
		{
			keyDecided_ |= keyState_;
			keyState_ = 0;
			keyPulse_ = 0;
			keyRepeat_ = 0;
		}

		public void SetBackground(int color)
		{
			background_ = color;
		}

		public int GetBackground()
		{
			return background_;
		}

		public static void OpenBrowser(string url)
		{
			Application.OpenURL(url);
		}

		/// <summary>
		/// SetSoftLabel されたラベルを表示に反映する
		/// </summary>
		public void UpdateSoftLabel()
		{
			lock (softLabels_) {
				System.Array.Copy(softLabels_, shownSoftLabels_, 4);
			}
		}

		/// <summary>
		/// 表示中のソフトキーのラベルを画面の下端の帯 (ゲーム画面の外) に描き、タッチでそのキーを押すようにする
		/// </summary>
		public void DrawSoftLabel(Graphics g, int width, int height)
		{
			g.PushFont(Font.SMALL);
			int h = SOFT_LABEL_HEIGHT;
			g.SetColor(0, 0, 0);
			g.FillRect(0F, height - h, width, h);
			for (int i = 0; i < 2; i++) {
				string label = shownSoftLabels_[i];
				if (label == null || label.Length == 0) {
					continue;
				}
				int w = g.StringWidth(label) + 8;
				int x = i == 0 ? 0 : width - w;
				g.SetColor(255, 255, 255);
				g.DrawString(label, x + 4, height - h / 2, Graphics.LEFT | Graphics.VCENTER);
				int[] r = g.ToScreenRect(x, height - h, w, h);
				TouchManager.Add(bririlin.unity.surface.FormBase.SOFT_LABEL, 0, r[0], r[1], r[2], r[3],
					TouchOption.Create().Keys(i == 0 ? KEY_SOFT1 : KEY_SOFT2));
			}
			g.PopFont();
		}
	}
}
