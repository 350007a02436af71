namespace game.room {

	/// <summary>
	/// 格納庫の階
	/// </summary>
	public class HangarFloor {
	}
}
