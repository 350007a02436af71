using System.Collections.Generic;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 描画 (ゲーム座標で描き、拡大率 (パーセント) を掛けた画面座標で描画系 ScreenRenderer に渡す)
	/// </summary>
	public partial class Graphics
	{
		public const int DEFAULT_FONT_SIZE = 12;

		protected float scale_ = 100;
		protected uint color_ = 0xff000000;
		protected Font font_ = new Font(DEFAULT_FONT_SIZE);
		protected readonly Stack<Font> fontStack_ = new Stack<Font>();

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
	}
}
