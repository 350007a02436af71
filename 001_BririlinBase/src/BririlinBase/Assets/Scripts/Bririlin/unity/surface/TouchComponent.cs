namespace bririlin.unity.surface
{
	/// <summary>
	/// 描画中に登録されたタッチ部品 (画面座標)
	/// </summary>
	public class TouchComponent
	{
		public int id;
		public int value;
		public int x;
		public int y;
		public int w;
		public int h;
		public TouchOption option;
		/// <summary>登録したフォーム</summary>
		public object owner;

		public bool Contains(int px, int py)
		{
			int l = x - option.marginLeft_;
			int t = y - option.marginTop_;
			int r = x + w + option.marginRight_;
			int b = y + h + option.marginBottom_;
			return px >= l && px < r && py >= t && py < b;
		}
	}
}
