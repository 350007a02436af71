namespace data
{
	/// <summary>
	/// スプライトの情報 (SpriteSet.GetSprite の配列) の添字
	/// </summary>
	public class SpriteManager
	{
		public const int IMG	= 1;	//!< 画像の番号
		public const int X		= 2;
		public const int Y		= 3;
		public const int W		= 4;
		public const int H		= 5;
	}
}
