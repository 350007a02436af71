namespace java.io
{
	// java.io.InputStream: バイト入力ストリームの基底
	public abstract class InputStream
	{
		// 1バイト読む(終端なら -1)
		public abstract int Read();

		// 最大 len バイト読む(終端なら -1)
		public abstract int Read(byte[] b, int off, int len);

		public abstract long Skip(long n);

		public abstract int Available();

		public virtual void Close()
		{
		}
	}
}
