namespace game.ui {

	/// <summary>
	/// 報酬画面
	/// </summary>
	public class HarvestPanel {
	}
}
