namespace game {

	/// <summary>
	/// アリーナのランキングの行
	/// </summary>
	public class ArenaRankingRecord {
	}
}
