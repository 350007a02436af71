namespace game.@field {

	/// <summary>
	/// 戦闘の目標
	/// </summary>
	public class BattleTarget {
	}
}
