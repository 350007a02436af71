namespace data {

	/// <summary>
	/// 訓練のデータ
	/// </summary>
	public class TrainingData {
	}
}
