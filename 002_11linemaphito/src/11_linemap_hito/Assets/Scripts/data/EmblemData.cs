namespace data {

	/// <summary>
	/// エンブレムのデータ
	/// </summary>
	public class EmblemData {
	}
}
