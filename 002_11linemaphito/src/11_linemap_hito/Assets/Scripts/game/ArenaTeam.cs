namespace game {

	/// <summary>
	/// アリーナのチーム
	/// </summary>
	public class ArenaTeam {
	}
}
