namespace java.io
{
	// java.io.OutputStream: バイト出力ストリームの基底
	public abstract class OutputStream
	{
		public abstract void Write(int b);

		public abstract void Write(byte[] b, int off, int len);

		public virtual void Close()
		{
		}
	}
}
