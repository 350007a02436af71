namespace data {

	// 写真ボーナス: 1日の写真ポイントの最大に対する割合(%)で目標ポイントが決まる
	public class PhotoBonusData : BaseData {
		public int pointRatio_;
		public int points_;
	}
}
