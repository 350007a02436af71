namespace data {

	/// <summary>
	/// くじのデータ
	/// </summary>
	public class LotData {
	}
}
