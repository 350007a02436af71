// Stand-in for Unity's renderer: receives each primitive that the framework's Graphics draws, in screen pixels
// (origin top-left), and keeps the list of the frame being drawn; EndFrame makes it the last frame's list, which the
// example prints and a test reads.
using System.Collections.Generic;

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
	}
}
