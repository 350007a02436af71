namespace bririlin.unity.ui
{
	/// <summary>
	/// 画像 (テクスチャ)。中身の絵は持たず、大きさと名前で描画に渡される
	/// </summary>
	public class Image
	{
		public enum Format
		{
			RGB565,
		}

		public enum Filter
		{
			Nearest,
		}

		private static int count_ = 0;

		private int width_;
		private int height_;
		private string name_;
		private bool disposed_;

		public Image(int width, int height, string name = null)
		{
			width_ = width;
			height_ = height;
			name_ = name ?? ("image" + (++count_));
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}

		public string GetName()
		{
			return name_;
		}

		public bool IsDisposed()
		{
			return disposed_;
		}

		public void Dispose()
		{
			disposed_ = true;
		}
	}
}
