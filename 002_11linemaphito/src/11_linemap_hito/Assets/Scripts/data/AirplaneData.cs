namespace data {

	// 機体。表(airplane.txt)の列: 状態 トリガ pid
	public class AirplaneData : BaseData {
		public const int AP_ATTACK = 0;
		public const int AP_SHOOT = 1;
		public const int AP_DEFENCE = 2;
		public const int AP_SPEED = 3;
		public const int AP_BANK = 4;
		public const int AP_FUEL = 5;

		public AirplaneData (int id, string[] row) : base (id, row)
		{
		}
	}
}
