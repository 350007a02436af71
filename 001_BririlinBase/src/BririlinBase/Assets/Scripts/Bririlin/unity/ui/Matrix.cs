namespace bririlin.unity.ui
{
	/// <summary>
	/// 描画の拡大。各プリミティブの基準点を中心に拡大し、(px, py) だけずらす
	/// </summary>
	public class Matrix
	{
		public float sx_ = 1F;
		public float sy_ = 1F;
		public float px_;
		public float py_;

		private static readonly Matrix temporary_ = new Matrix();

		public static Matrix Scale(float sx, float sy, float px, float py)
		{
			Matrix m = new Matrix();
			m.Set(sx, sy, px, py);
			return m;
		}

		/// <summary>
		/// 使い回しの行列 (PushMatrix で写されるので次の呼び出しで書き換えてよい)
		/// </summary>
		public static Matrix ScaleTemporary(float sx, float sy, float px, float py)
		{
			temporary_.Set(sx, sy, px, py);
			return temporary_;
		}

		private void Set(float sx, float sy, float px, float py)
		{
			sx_ = sx;
			sy_ = sy;
			px_ = px;
			py_ = py;
		}

		/// <summary>
		/// m の後に this を掛けた行列
		/// </summary>
		public Matrix Multiply(Matrix m)
		{
			return Scale(sx_ * m.sx_, sy_ * m.sy_, px_ + m.px_, py_ + m.py_);
		}
	}
}
