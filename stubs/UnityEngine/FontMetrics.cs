// Stand-in for the font metrics of Unity's font renderer: a character of a half-width script (ASCII, half-width kana)
// is half the font size wide, any other (kanji, kana, full-width forms) the full size; a line is the size plus a fifth.
namespace UnityEngine
{
	public static class FontMetrics
	{
		public static int CharWidth(char c, int size)
		{
			if (c < 0x80 || (c >= 0xff61 && c <= 0xff9f)) {
				return (size + 1) / 2;
			}
			return size;
		}

		public static int StringWidth(string s, int size)
		{
			int w = 0;
			foreach (char c in s) {
				w += CharWidth(c, size);
			}
			return w;
		}

		public static int Height(int size)
		{
			return size + size / 5;
		}
	}
}
