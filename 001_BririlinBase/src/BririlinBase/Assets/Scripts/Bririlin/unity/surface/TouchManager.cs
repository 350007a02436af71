using System.Collections.Generic;
using UnityEngine;
using bririlin.unity.ui;
using Canvas = bririlin.unity.ui.Canvas;

namespace bririlin.unity.surface
{
	/// <summary>
	/// 描画中に登録されたタッチ部品と、指の押下・離しの振り分け
	/// </summary>
	public static class TouchManager
	{
		private static readonly object lock_ = new object();
		private static List<TouchComponent> drawing_ = new List<TouchComponent>();
		private static List<TouchComponent> components_ = new List<TouchComponent>();
		private static object owner_;
		private static TouchComponent pressed_;
		private static bool touching_;

		/// <summary>
		/// 起動時: 部品と押下を忘れる
		/// </summary>
		public static void Reset()
		{
			lock (lock_) {
				drawing_ = new List<TouchComponent>();
				components_ = new List<TouchComponent>();
			}
			owner_ = null;
			pressed_ = null;
			touching_ = false;
		}

		/// <summary>
		/// 描画の始め (SetOwner: これから登録される部品は owner のもの、null は画面のもの)
		/// </summary>
		public static void BeginDraw()
		{
			lock (lock_) {
				drawing_ = new List<TouchComponent>();
				owner_ = null;
			}
		}

		public static void SetOwner(object owner)
		{
			owner_ = owner;
		}

		/// <summary>
		/// 描画の終り: 登録された部品が次のタッチの対象になる
		/// </summary>
		public static void EndDraw()
		{
			lock (lock_) {
				components_ = drawing_;
			}
		}

		/// <summary>
		/// 画面座標の矩形で部品を登録する
		/// </summary>
		public static void Add(int id, int value, int x, int y, int w, int h, TouchOption option)
		{
			TouchComponent c = new TouchComponent();
			c.id = id;
			c.value = value;
			c.x = x;
			c.y = y;
			c.w = w;
			c.h = h;
			c.option = option ?? TouchOption.Create();
			c.owner = owner_;
			lock (lock_) {
				drawing_.Add(c);
			}
		}

		/// <summary>
		/// 指が画面に触れているか
		/// </summary>
		public static bool IsTouch()
		{
			return touching_;
		}

		/// <summary>
		/// id と value の部品が押されているか
		/// </summary>
		public static bool CheckTouch(int id, int value)
		{
			TouchComponent p = pressed_;
			return p != null && p.id == id && p.value == value;
		}

		/// <summary>
		/// このフレームの指を top (一番上のフォーム) の部品に振り分ける
		/// </summary>
		public static void Process(bririlin.unity.form.FormBase top, Canvas canvas)
		{
			for (int i = 0; i < Input.touchCount; i++) {
				Touch t = Input.GetTouch(i);
				int x = (int)t.position.x;
				int y = Screen.height - (int)t.position.y;
				if (t.phase == TouchPhase.Began) {
					touching_ = true;
					pressed_ = Find(top, x, y);
					if (pressed_ != null && pressed_.option.type_ == TouchType.DOWNUP) {
						Fire(top, canvas, pressed_, TouchType.DOWNUP, true);
					}
				} else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
					touching_ = false;
					TouchComponent c = pressed_;
					pressed_ = null;
					if (c == null) {
						continue;
					}
					if (c.option.type_ == TouchType.DOWNUP) {
						canvas.ReleaseTouchKeys();
					} else if (t.phase == TouchPhase.Ended && c.Contains(x, y)) {
						Fire(top, canvas, c, TouchType.CLICK, false);
					}
				}
			}
		}

		private static TouchComponent Find(bririlin.unity.form.FormBase top, int x, int y)
		{
			List<TouchComponent> list;
			lock (lock_) {
				list = components_;
			}
			for (int i = list.Count - 1; i >= 0; i--) {
				TouchComponent c = list[i];
				if ((c.owner == top || c.owner == null) && c.Contains(x, y)) {
					return c;
				}
			}
			return null;
		}

		private static void Fire(bririlin.unity.form.FormBase top, Canvas canvas, TouchComponent c, int type, bool hold)
		{
			TouchEventListener l = c.owner as TouchEventListener;
			if (l != null && !l.OnTouchEvent(new TouchEvent(c, type))) {
				return;
			}
			if (c.owner != null && c.id != FormBase.SOFT_LABEL) {
				top.SetTouchValue(c.value, c.value & 0xFFFF);
			}
			canvas.PressTouchKeys(c.option.keys_ != 0 ? c.option.keys_ : Canvas.KEY_OK, hold);
		}
	}
}
