using System;
using System.Collections.Generic;
using UnityEngine;
using bririlin.unity.util;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 描画 (ゲーム座標で描き、拡大率 (パーセント) を掛けた画面座標で描画系 ScreenRenderer に渡す): 原点・行列・クリップ・合成と、
	/// 図形・画像・文字列 (画面座標への変換はすべて ToScreen を通る)
	/// </summary>
	public class Graphics
	{
		public const int DEFAULT_FONT_SIZE = 12;

		protected float scale_ = 100;
		protected uint color_ = 0xff000000;
		protected Font font_ = new Font(DEFAULT_FONT_SIZE);
		protected readonly Stack<Font> fontStack_ = new Stack<Font>();

		public const int LEFT = 1;
		public const int HCENTER = 2;
		public const int RIGHT = 4;
		public const int TOP = 16;
		public const int VCENTER = 32;
		public const int BOTTOM = 64;

		public const int MODE_ALPHABLEND = 1;

		private int originX_;
		private int originY_;
		private readonly Stack<int[]> originStack_ = new Stack<int[]>();
		private Matrix matrix_;
		private readonly Stack<Matrix> matrixStack_ = new Stack<Matrix>();
		private float[] clip_;
		private int renderAlpha_ = 255;
		/// <summary>描画先 (null: 画面、それ以外: オフスクリーンの画像)</summary>
		private List<Primitive> target_;

		public Graphics()
		{
		}

		/// <summary>
		/// オフスクリーン用: プリミティブを target に溜める
		/// </summary>
		public Graphics(List<Primitive> target)
		{
			target_ = target;
		}

		public float GetScale()
		{
			return scale_;
		}

		/// <summary>拡大率 (パーセント) を設定する</summary>
		public void Scale(float scale)
		{
			scale_ = scale;
		}

		public void PushFont(int size)
		{
			fontStack_.Push(font_);
			font_ = new Font(size);
		}

		public void PopFont()
		{
			if (fontStack_.Count > 0) {
				font_ = fontStack_.Pop();
			}
		}

		public Font GetFont()
		{
			return font_;
		}

		public int StringWidth(string s)
		{
			return font_.StringWidth(s);
		}

		public void SetColor(int r, int g, int b)
		{
			SetColor(r, g, b, 255);
		}

		public void SetColor(int r, int g, int b, int a)
		{
			color_ = ((uint)(a & 0xff) << 24) | ((uint)(r & 0xff) << 16) | ((uint)(g & 0xff) << 8) | (uint)(b & 0xff);
		}

		/// <summary>幅 w 高さ h ちょうどの枠を描く</summary>
		public void DrawRect2(float x, float y, int w, int h)
		{
			DrawRect(x, y, w, h);
		}

		/// <summary>(x, y) を左上にして文字列を描く</summary>
		public void DrawString(string s, float x, float y)
		{
			Text(s, x, y, x, y);
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return GetColorOfRGB(r, g, b, 255);
		}

		public static int GetColorOfRGB(int r, int g, int b, int a)
		{
			return (int)(((uint)(a & 0xff) << 24) | ((uint)(r & 0xff) << 16) | ((uint)(g & 0xff) << 8) | (uint)(b & 0xff));
		}

		public void SetColor(int color)
		{
			color_ = (uint)color;
		}

		public int GetColor()
		{
			return (int)color_;
		}

		//------------------------------------------------------------ 原点・行列・クリップ・合成

		public void SetOrigin(int x, int y)
		{
			originX_ = x;
			originY_ = y;
		}

		public int GetOriginX()
		{
			return originX_;
		}

		public int GetOriginY()
		{
			return originY_;
		}

		/// <summary>
		/// 原点を (dx, dy) ずらす (PopOrigin で戻す)
		/// </summary>
		public void PushOrigin(int dx, int dy)
		{
			originStack_.Push(new int[] { originX_, originY_ });
			originX_ += dx;
			originY_ += dy;
		}

		public void PopOrigin()
		{
			if (originStack_.Count > 0) {
				int[] o = originStack_.Pop();
				originX_ = o[0];
				originY_ = o[1];
			}
		}

		public void PushMatrix(Matrix m)
		{
			matrixStack_.Push(matrix_);
			matrix_ = matrix_ == null ? Matrix.Scale(m.sx_, m.sy_, m.px_, m.py_) : matrix_.Multiply(m);
		}

		public void PopMatrix()
		{
			if (matrixStack_.Count > 0) {
				matrix_ = matrixStack_.Pop();
			}
		}

		/// <summary>
		/// 描画範囲を制限する (原点からの座標)
		/// </summary>
		public void SetClip(int x, int y, int w, int h)
		{
			clip_ = new float[] { (originX_ + x) * scale_ / 100, (originY_ + y) * scale_ / 100, w * scale_ / 100, h * scale_ / 100 };
		}

		public void ClearClip()
		{
			clip_ = null;
		}

		/// <summary>
		/// 通常の描画に戻す
		/// </summary>
		public void SetRenderMode()
		{
			renderAlpha_ = 255;
		}

		public void SetRenderMode(int mode, int alpha)
		{
			renderAlpha_ = mode == MODE_ALPHABLEND ? Clamp(alpha) : 255;
		}

		/// <summary>
		/// 合成: 描く色に srcAlpha、下地に dstAlpha を掛ける (下地は描画系が持つので、描く側の不透明度 srcAlpha だけを渡す)
		/// </summary>
		public void SetRenderMode(int mode, int srcAlpha, int dstAlpha)
		{
			renderAlpha_ = mode == MODE_ALPHABLEND ? Clamp(srcAlpha) : 255;
		}

		private static int Clamp(int a)
		{
			return a < 0 ? 0 : (a > 255 ? 255 : a);
		}

		//------------------------------------------------------------ 図形

		public void FillRect(float x, float y, float w, float h)
		{
			Emit(ShapeAt(PrimitiveKind.FillRect, x, y, x, y, w, h));
		}

		/// <summary>
		/// 下地の色 (Canvas.SetBackground) で塗る
		/// </summary>
		public void ClearRect(int x, int y, int w, int h)
		{
			uint color = color_;
			int alpha = renderAlpha_;
			Canvas canvas = Canvas.GetInstance();
			color_ = (uint)(canvas != null ? canvas.GetBackground() : GetColorOfRGB(0, 0, 0));
			renderAlpha_ = 255;
			FillRect(x, y, w, h);
			color_ = color;
			renderAlpha_ = alpha;
		}

		public void DrawRect(float x, float y, float w, float h)
		{
			Emit(ShapeAt(PrimitiveKind.Rect, x, y, x, y, w, h));
		}

		public void DrawLine(float x1, float y1, float x2, float y2, float width)
		{
			Primitive p = ShapeAt(PrimitiveKind.Line, x1, y1, x1, y1, width, width);
			Primitive e = ShapeAt(PrimitiveKind.Line, x1, y1, x2, y2, 0, 0);
			p.X2 = e.X;
			p.Y2 = e.Y;
			Emit(p);
		}

		//------------------------------------------------------------ 画像

		/// <summary>
		/// img の (sx, sy, w, h) を (dx, dy) に描く
		/// </summary>
		public void DrawImage(Image img, float dx, float dy, int sx, int sy, int w, int h)
		{
			DrawSprite(img, dx, dy, dx, dy, sx, sy, w, h);
		}

		public void DrawScaledImage(Image img, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh)
		{
			if (img.IsDisposed()) {
				return;
			}
			Primitive p = ShapeAt(PrimitiveKind.Image, dx, dy, dx, dy, dw, dh);
			p.Text = ImageName(img, sx, sy, sw, sh);
			Emit(p);
		}

		/// <summary>
		/// 基準点 (ax, ay) のスプライトの部品を (dx, dy) に描く (行列は基準点を中心に掛かる)
		/// </summary>
		public void DrawSprite(Image img, float ax, float ay, float dx, float dy, int sx, int sy, int w, int h)
		{
			if (img.IsDisposed()) {
				return;
			}
			Primitive p = ShapeAt(PrimitiveKind.Image, ax, ay, dx, dy, w, h);
			p.Text = ImageName(img, sx, sy, w, h);
			Emit(p);
		}

		private static string ImageName(Image img, int sx, int sy, int w, int h)
		{
			return img.GetName() + "[" + sx + "," + sy + "," + w + "," + h + "]";
		}

		//------------------------------------------------------------ 文字列

		/// <summary>
		/// anchor (LEFT/HCENTER/RIGHT と TOP/VCENTER/BOTTOM) を (x, y) に合わせて描く
		/// </summary>
		public void DrawString(string s, int x, int y, int anchor)
		{
			float ax = x;
			float ay = y;
			int w = StringWidth(s);
			if ((anchor & HCENTER) != 0) {
				ax -= w / 2F;
			} else if ((anchor & RIGHT) != 0) {
				ax -= w;
			}
			if ((anchor & VCENTER) != 0) {
				ay -= font_.GetHeight() / 2F;
			} else if ((anchor & BOTTOM) != 0) {
				ay -= font_.GetHeight();
			}
			Text(s, x, y, ax, ay);
		}

		/// <summary>
		/// 書式つき: layout は "大きさ,,縦のずれ" (空欄はそのまま)。null なら書式なし
		/// </summary>
		public void DrawString(string layout, string s, int x, int y, int anchor)
		{
			string[] spec = layout == null ? new string[0] : layout.Split(',');
			int size, dy = 0;
			bool font = spec.Length > 0 && int.TryParse(spec[0], out size);
			if (font) {
				PushFont(int.Parse(spec[0]));
			}
			if (spec.Length > 2 && spec[2].Length > 0) {
				int.TryParse(spec[2], out dy);
			}
			DrawString(s, x, y + dy, anchor);
			if (font) {
				PopFont();
			}
		}

		/// <summary>
		/// 影つき (右下 1 ドットに黒)
		/// </summary>
		public void DrawString2(string s, int x, int y, int anchor)
		{
			uint color = color_;
			color_ = (uint)GetColorOfRGB(0, 0, 0, (int)(color >> 24));
			DrawString(s, x + 1, y + 1, anchor);
			color_ = color;
			DrawString(s, x, y, anchor);
		}

		/// <summary>
		/// 縁取り (上下左右 1 ドットに edgeColor)
		/// </summary>
		public void DrawStringBold(string s, int x, int y, int edgeColor, int anchor)
		{
			uint color = color_;
			color_ = (uint)edgeColor;
			DrawString(s, x - 1, y, anchor);
			DrawString(s, x + 1, y, anchor);
			DrawString(s, x, y - 1, anchor);
			DrawString(s, x, y + 1, anchor);
			color_ = color;
			DrawString(s, x, y, anchor);
		}

		/// <summary>
		/// 幅 width の中央に 1 行で描く。vAnchor (TextLayout.V_CENTER など) を y に合わせる
		/// </summary>
		public void DrawText(string s, int x, int y, float width, int vAnchor)
		{
			DrawString(s, (int)(x + width / 2), y, HCENTER | (vAnchor & (VCENTER | BOTTOM)));
		}

		private void Text(string s, float ax, float ay, float x, float y)
		{
			Primitive p = ShapeAt(PrimitiveKind.Text, ax, ay, x, y, font_.StringWidth(s), font_.GetHeight());
			p.Text = s;
			Emit(p);
		}

		//------------------------------------------------------------ 画面座標へ

		/// <summary>
		/// 原点からの矩形の画面座標 {x, y, w, h} (行列は矩形の左上を中心に掛かる)
		/// </summary>
		public int[] ToScreenRect(int x, int y, int w, int h)
		{
			Primitive p = ShapeAt(PrimitiveKind.Rect, x, y, x, y, w, h);
			return new int[] { (int)p.X, (int)p.Y, (int)p.W, (int)p.H };
		}

		/// <summary>
		/// 基準点 (ax, ay) のプリミティブ (x, y, w, h) を画面座標にする
		/// </summary>
		protected Primitive ShapeAt(PrimitiveKind kind, float ax, float ay, float x, float y, float w, float h)
		{
			Primitive p = new Primitive();
			p.Kind = kind;
			p.Color = color_;
			ToScreen(p, ax, ay, x, y, w, h);
			return p;
		}

		/// <summary>
		/// 行列 (基準点が中心)、原点、拡大率の順に掛ける
		/// </summary>
		protected void ToScreen(Primitive p, float ax, float ay, float x, float y, float w, float h)
		{
			if (matrix_ != null) {
				x = ax + matrix_.px_ + (x - ax) * matrix_.sx_;
				y = ay + matrix_.py_ + (y - ay) * matrix_.sy_;
				w *= matrix_.sx_;
				h *= matrix_.sy_;
			}
			p.X = (originX_ + x) * scale_ / 100;
			p.Y = (originY_ + y) * scale_ / 100;
			p.W = w * scale_ / 100;
			p.H = h * scale_ / 100;
		}

		/// <summary>
		/// 合成とクリップを掛けて描画先に渡す
		/// </summary>
		protected void Emit(Primitive p)
		{
			if (renderAlpha_ != 255) {
				uint a = (p.Color >> 24) * (uint)renderAlpha_ / 255;
				p.Color = (p.Color & 0xffffff) | (a << 24);
			}
			if (clip_ != null && p.Kind != PrimitiveKind.Line) {
				float l = Math.Max(p.X, clip_[0]);
				float t = Math.Max(p.Y, clip_[1]);
				float r = Math.Min(p.X + p.W, clip_[0] + clip_[2]);
				float b = Math.Min(p.Y + p.H, clip_[1] + clip_[3]);
				if (r <= l || b <= t) {
					return;
				}
				if (p.Kind == PrimitiveKind.Rect || p.Kind == PrimitiveKind.FillRect) {
					p.X = l;
					p.Y = t;
					p.W = r - l;
					p.H = b - t;
				}
			}
			if (target_ != null) {
				target_.Add(p);
			} else {
				ScreenRenderer.Draw(p);
			}
		}
	}
}
