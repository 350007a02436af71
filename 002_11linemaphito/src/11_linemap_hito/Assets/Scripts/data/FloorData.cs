namespace data {

	/// <summary>
	/// 格納庫の階のデータ
	/// </summary>
	public class FloorData {
	}
}
