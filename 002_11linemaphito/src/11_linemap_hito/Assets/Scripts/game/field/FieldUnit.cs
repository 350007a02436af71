namespace game.@field {

	/// <summary>
	/// フィールドのユニット
	/// </summary>
	public class FieldUnit {
	}
}
