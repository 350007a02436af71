using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 枠の中に文章を並べて描く。改行は "\n" と "&lt;br&gt;"、色は "&lt;co=r,g,b&gt;…&lt;/co&gt;" か "&lt;co=RRGGBB&gt;…&lt;/co&gt;"
	/// </summary>
	public class TextLayout
	{
		public const int H_LEFT = Graphics.LEFT;
		public const int H_CENTER = Graphics.HCENTER;
		public const int H_RIGHT = Graphics.RIGHT;
		public const int V_CENTER = Graphics.VCENTER;

		private const int DEFAULT_LINE_SPACE = 2;

		private class Run
		{
			public string text;
			public int color;	// -1: 描画時の色
		}

		private int width_;
		private int height_;
		private int color_ = -1;
		private int anchor_ = H_LEFT;
		private int lineSpace_ = DEFAULT_LINE_SPACE;
		private string text_ = "";
		private string flushed_;

		public void SetSize(int width, int height)
		{
			width_ = width;
			height_ = height;
		}

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetAnchor(int anchor)
		{
			anchor_ = anchor;
		}

		public void SetLineSpace(int lineSpace)
		{
			lineSpace_ = lineSpace;
		}

		public void SetText(string text)
		{
			text_ = text ?? "";
		}

		/// <summary>
		/// SetText した文章を描く対象にする
		/// </summary>
		public void Flush()
		{
			flushed_ = text_;
		}

		public void Draw(Graphics g, int x, int y)
		{
			if (flushed_ == null) {
				return;
			}
			Layout(g, flushed_, x, y, width_, height_, color_ == -1 ? g.GetColor() : color_, lineSpace_, anchor_);
		}

		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int hAnchor, int vAnchor)
		{
			Layout(g, text, x, y, w, h, color, DEFAULT_LINE_SPACE, hAnchor | vAnchor);
		}

		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor)
		{
			Layout(g, text, x, y, w, h, color, lineSpace, anchor);
		}

		/// <summary>
		/// 枠なし: (x, y) を anchor の基準点にして描く
		/// </summary>
		public static void Draw(Graphics g, string text, int x, int y, int color, int anchor)
		{
			Layout(g, text, x, y, 0, 0, color, DEFAULT_LINE_SPACE, anchor);
		}

		private static void Layout(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor)
		{
			int orgColor = g.GetColor();
			bool shrink = Font.IsLocalize() && bririlin.common.cfg.Config.LOCALIZE_FONT_SCALE && !bririlin.unity.util.Language.Japanese() && h > 0;
			int pushed = 0;
			List<List<Run>> lines = Wrap(g, Parse(text ?? "", color), w);
			while (shrink && lines.Count * (g.GetFont().GetHeight() + lineSpace) - lineSpace > h && g.GetFont().GetHeight() > 6) {
				g.PushFont(g.GetFont().GetHeight() - 1);
				pushed++;
				lines = Wrap(g, Parse(text ?? "", color), w);
			}
			int lineH = g.GetFont().GetHeight();
			float total = lines.Count * (lineH + lineSpace) - lineSpace;
			float top = y;
			if ((anchor & V_CENTER) != 0) {
				top = h > 0 ? y + (h - total) / 2 : y - total / 2;
			}
			float ly = top;
			foreach (List<Run> line in lines) {
				int lw = 0;
				foreach (Run r in line) {
					lw += g.StringWidth(r.text);
				}
				float lx = x;
				if ((anchor & H_CENTER) != 0) {
					lx = w > 0 ? x + (w - lw) / 2 : x - lw / 2;
				} else if ((anchor & H_RIGHT) != 0) {
					lx = w > 0 ? x + w - lw : x - lw;
				}
				foreach (Run r in line) {
					g.SetColor(r.color);
					g.DrawString(r.text, lx, ly);
					lx += g.StringWidth(r.text);
				}
				ly += lineH + lineSpace;
			}
			for (int i = 0; i < pushed; i++) {
				g.PopFont();
			}
			g.SetColor(orgColor);
		}

		/// <summary>
		/// タグを解いて色つきの文字列に分ける ("\n" は単独の要素)
		/// </summary>
		private static List<Run> Parse(string text, int color)
		{
			text = text.Replace("<br>", "\n");
			List<Run> runs = new List<Run>();
			Stack<int> colors = new Stack<int>();
			colors.Push(color);
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < text.Length) {
				char c = text[i];
				if (c == '<' && text.IndexOf("<co=", i, StringComparison.Ordinal) == i && text.IndexOf('>', i) > 0) {
					Add(runs, sb, colors.Peek());
					int end = text.IndexOf('>', i);
					colors.Push(ParseColor(text.Substring(i + 4, end - i - 4), colors.Peek()));
					i = end + 1;
				} else if (c == '<' && text.IndexOf("</co>", i, StringComparison.Ordinal) == i) {
					Add(runs, sb, colors.Peek());
					if (colors.Count > 1) {
						colors.Pop();
					}
					i += 5;
				} else if (c == '\n') {
					Add(runs, sb, colors.Peek());
					runs.Add(new Run { text = "\n", color = colors.Peek() });
					i++;
				} else {
					sb.Append(c);
					i++;
				}
			}
			Add(runs, sb, colors.Peek());
			return runs;
		}

		private static void Add(List<Run> runs, StringBuilder sb, int color)
		{
			if (sb.Length > 0) {
				runs.Add(new Run { text = sb.ToString(), color = color });
				sb.Length = 0;
			}
		}

		private static int ParseColor(string spec, int current)
		{
			string[] rgb = spec.Split(',');
			int r, gr, b;
			if (rgb.Length == 3 && int.TryParse(rgb[0], out r) && int.TryParse(rgb[1], out gr) && int.TryParse(rgb[2], out b)) {
				return Graphics.GetColorOfRGB(r, gr, b);
			}
			int v;
			if (rgb.Length == 1 && spec.Length == 6 && int.TryParse(spec, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) {
				return Graphics.GetColorOfRGB((v >> 16) & 0xFF, (v >> 8) & 0xFF, v & 0xFF);
			}
			return current;
		}

		/// <summary>
		/// 行に分ける。幅 w (0 なら無制限) を超える所で折り返す
		/// </summary>
		private static List<List<Run>> Wrap(Graphics g, List<Run> runs, float w)
		{
			List<List<Run>> lines = new List<List<Run>>();
			List<Run> line = new List<Run>();
			int lw = 0;
			foreach (Run r in runs) {
				if (r.text == "\n") {
					lines.Add(line);
					line = new List<Run>();
					lw = 0;
					continue;
				}
				StringBuilder sb = new StringBuilder();
				foreach (char c in r.text) {
					int cw = g.StringWidth(c.ToString());
					if (w > 0 && lw + cw > w && (lw > 0)) {
						if (sb.Length > 0) {
							line.Add(new Run { text = sb.ToString(), color = r.color });
							sb.Length = 0;
						}
						lines.Add(line);
						line = new List<Run>();
						lw = 0;
					}
					sb.Append(c);
					lw += cw;
				}
				if (sb.Length > 0) {
					line.Add(new Run { text = sb.ToString(), color = r.color });
				}
			}
			lines.Add(line);
			return lines;
		}
	}
}
