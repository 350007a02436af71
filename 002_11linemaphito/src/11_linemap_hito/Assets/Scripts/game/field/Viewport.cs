namespace game.@field {

	/// <summary>
	/// フィールドの表示範囲
	/// </summary>
	public class Viewport {
	}
}
