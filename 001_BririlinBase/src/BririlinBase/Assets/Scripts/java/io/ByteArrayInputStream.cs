namespace java.io
{
	// java.io.ByteArrayInputStream: バイト配列を読むストリーム
	public class ByteArrayInputStream : InputStream
	{
		protected byte[] buf_;
		protected int pos_;

		public ByteArrayInputStream(byte[] buf)
		{
			buf_ = buf;
		}

		public override int Read()
		{
			return pos_ < buf_.Length ? buf_[pos_++] : -1;
		}

		public override int Read(byte[] b, int off, int len)
		{
			if (pos_ >= buf_.Length)
				return -1;
			len = System.Math.Min(len, buf_.Length - pos_);
			System.Array.Copy(buf_, pos_, b, off, len);
			pos_ += len;
			return len;
		}

		public override long Skip(long n)
		{
			n = System.Math.Max(0, System.Math.Min(n, buf_.Length - pos_));
			pos_ += (int)n;
			return n;
		}

		public override int Available()
		{
			return buf_.Length - pos_;
		}
	}
}
