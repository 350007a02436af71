namespace game {

	/// <summary>
	/// 生き物と機体の共通の値
	/// </summary>
	public class CreatureData {
		public const float M = 8F;		//!< 1メートルのドット数
	}
}
