// Stand-in for Unity's renderer: receives each primitive that the framework's Graphics draws, in screen pixels
// (origin top-left), and keeps the list of the frame being drawn; EndFrame makes it the last frame's list, which the
// example prints and a test reads.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum PrimitiveKind
	{
		Text,
		Rect,
		FillRect,
		Line,
		Image,
	}

	/// <summary>One drawn primitive: a text at (X, Y) (top-left of the text), a rect or image (X, Y, W, H), a line (X, Y)-(X2, Y2).</summary>
	public class Primitive
	{
		public PrimitiveKind Kind;
		public float X, Y, W, H, X2, Y2;
		public string Text;
		/// <summary>Colour as 0xAARRGGBB.</summary>
		public uint Color;
		public int FontSize;

		public override string ToString()
		{
			switch (Kind) {
			case PrimitiveKind.Text: return string.Format("text ({0},{1}) \"{2}\"", (int)X, (int)Y, Text);
			case PrimitiveKind.Line: return string.Format("line ({0},{1})-({2},{3})", (int)X, (int)Y, (int)X2, (int)Y2);
			default: return string.Format("{0} ({1},{2}) {3}x{4}{5}", Kind.ToString().ToLower(), (int)X, (int)Y, (int)W, (int)H, Text == null ? "" : " " + Text);
			}
		}
	}

	public static class ScreenRenderer
	{
		private static readonly object lock_ = new object();
		private static List<Primitive> frame_ = new List<Primitive>();
		private static List<Primitive> last_ = new List<Primitive>();

		public static void BeginFrame()
		{
			lock (lock_) {
				frame_ = new List<Primitive>();
			}
		}

		public static void Draw(Primitive p)
		{
			lock (lock_) {
				frame_.Add(p);
			}
		}

		public static void EndFrame()
		{
			lock (lock_) {
				last_ = frame_;
				frame_ = new List<Primitive>();
			}
		}

		/// <summary>The primitives of the last frame drawn.</summary>
		public static List<Primitive> LastFrame()
		{
			lock (lock_) {
				return new List<Primitive>(last_);
			}
		}

		/// <summary>The primitives drawn so far in the current frame.</summary>
		public static List<Primitive> CurrentFrame()
		{
			lock (lock_) {
				return new List<Primitive>(frame_);
			}
		}

		/// <summary>The texts of the last frame, one line each: "x,y text".</summary>
		public static string LastFrameTexts()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Primitive p in LastFrame()) {
				if (p.Kind == PrimitiveKind.Text) {
					sb.Append((int)p.X).Append(',').Append((int)p.Y).Append(' ').Append(p.Text).Append('\n');
				}
			}
			return sb.ToString();
		}
	}
}
