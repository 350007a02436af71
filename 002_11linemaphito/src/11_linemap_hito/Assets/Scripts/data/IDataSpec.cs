namespace data {

	// データの仕様: マスターデータの仕様列はこのビットの組み合わせ(AppData.AdjustDataList)
	public static class IDataSpec {
		public const int S_FIELD = 0;
	}
}
