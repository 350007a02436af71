namespace bririlin.unity.surface
{
	/// <summary>
	/// タッチ部品の設定
	/// </summary>
	public class TouchOption
	{
		public int type_ = TouchType.CLICK;
		public int keys_ = 0;
		public int marginLeft_;
		public int marginRight_;
		public int marginTop_;
		public int marginBottom_;

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int type)
		{
			TouchOption opt = new TouchOption();
			opt.type_ = type;
			return opt;
		}

		/// <summary>
		/// タッチで送るキー (0 なら決定キー)
		/// </summary>
		public TouchOption Keys(int keys)
		{
			keys_ = keys;
			return this;
		}

		/// <summary>
		/// 当たり判定を広げる
		/// </summary>
		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			marginLeft_ = left;
			marginRight_ = right;
			marginTop_ = top;
			marginBottom_ = bottom;
			return this;
		}
	}
}
