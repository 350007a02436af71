using System.Collections.Generic;
using UnityEngine;
using bririlin.unity.ui;
using Graphics = bririlin.unity.ui.Graphics;

namespace bririlin.unity.graphics
{
	/// <summary>
	/// オフスクリーン: 毎フレーム、画面の描画の前に描画メソッドで自分の画像へ描き直す
	/// </summary>
	public class Offscreen
	{
		public delegate bool RenderMethod(Graphics g, Offscreen offscreen);
		public delegate void LayoutMethod(out int width, out int height, out Image.Format format, out Image.Filter filter);

		private static readonly List<Offscreen> live_ = new List<Offscreen>();

		private readonly RenderMethod render_;
		private readonly LayoutMethod layout_;
		private Image image_;
		private readonly List<Primitive> primitives_ = new List<Primitive>();

		private Offscreen(RenderMethod render, object arg, LayoutMethod layout)
		{
			render_ = render;
			layout_ = layout;
		}

		public static Offscreen CreateOffscreen(RenderMethod render, object arg, LayoutMethod layout)
		{
			Offscreen o = new Offscreen(render, arg, layout);
			lock (live_) {
				live_.Add(o);
			}
			return o;
		}

		public Image Image
		{
			get {
				if (image_ == null) {
					Relayout();
				}
				return image_;
			}
		}

		/// <summary>
		/// 描いたものを消して (r, g, b, a) で塗る
		/// </summary>
		public void Clear(int r, int g, int b, int a)
		{
			primitives_.Clear();
			Graphics gr = new Graphics(primitives_);
			gr.SetColor(r, g, b, a);
			gr.FillRect(0F, 0F, Image.GetWidth(), Image.GetHeight());
		}

		private void Relayout()
		{
			int w, h;
			Image.Format format;
			Image.Filter filter;
			layout_(out w, out h, out format, out filter);
			if (image_ == null || image_.GetWidth() != w || image_.GetHeight() != h) {
				if (image_ != null) {
					image_.Dispose();
				}
				image_ = new Image(w, h);
			}
		}

		/// <summary>
		/// 生きているオフスクリーンをすべて描き直す (画面の描画の前に UI スレッドで呼ぶ)
		/// </summary>
		public static void RenderAll()
		{
			Offscreen[] list;
			lock (live_) {
				list = live_.ToArray();
			}
			foreach (Offscreen o in list) {
				o.Relayout();
				Graphics g = new Graphics(o.primitives_);
				try {
					o.render_(g, o);
				} catch (System.Exception e) {
					Debug.LogException(e);
				}
			}
		}

		/// <summary>
		/// すべて破棄する (アプリの起動時: 前の実行のものは残らない)
		/// </summary>
		public static void DisposeAll()
		{
			Offscreen[] list;
			lock (live_) {
				list = live_.ToArray();
			}
			foreach (Offscreen o in list) {
				o.Dispose();
			}
		}

		public void Dispose()
		{
			lock (live_) {
				live_.Remove(this);
			}
			if (image_ != null) {
				image_.Dispose();
			}
			image_ = null;
		}
	}
}
