namespace data {

	/// <summary>
	/// スプライトの情報 (SpriteSet.GetSprite の配列) の添字
	/// </summary>
	public class SpriteManager {
		public const int IMG	= 1;	//!< 画像の番号
		public const int W		= 4;
		public const int H		= 5;
	}
}
