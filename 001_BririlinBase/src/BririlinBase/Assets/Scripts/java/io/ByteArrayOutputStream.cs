namespace java.io
{
	// java.io.ByteArrayOutputStream: バイト配列へ書くストリーム
	public class ByteArrayOutputStream : OutputStream
	{
		private readonly System.IO.MemoryStream buf_ = new System.IO.MemoryStream();

		public override void Write(int b)
		{
			buf_.WriteByte((byte)b);
		}

		public override void Write(byte[] b, int off, int len)
		{
			buf_.Write(b, off, len);
		}

		public byte[] ToByteArray()
		{
			return buf_.ToArray();
		}
	}
}
