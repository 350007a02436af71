namespace java.io {

	// java.io.OutputStream: バイト出力ストリームの基底
	public abstract class OutputStream {

		public abstract void Write (int b);

		public virtual void Write (byte[] b, int off, int len)
		{
			for (int i = 0; i < len; ++i)
				Write (b [off + i]);
		}

		public void Write (byte[] b)
		{
			Write (b, 0, b.Length);
		}

		public virtual void Close ()
		{
		}
	}
}
