namespace system.coin {

	// 買ったコインの口座(システムデータの I_COIN: ゲームのスロットにかかわらず持つ)
	public class MyCoin {
		private static readonly MyCoin instance_ = new MyCoin ();

		public static MyCoin GetInstance ()
		{
			return instance_;
		}

		// コインを入れて書く。onFinish には入れた後の枚数
		public void AddCoin (int coin, System.Action<int> onFinish)
		{
			var apdat = main.AppData.GetInstance ();
			lock (this) {
				apdat.sysSave_.ints [main.SystemData.I_COIN] += coin;
				apdat.SaveSystem ();
			}
			if (onFinish != null)
				onFinish (apdat.sysSave_.ints [main.SystemData.I_COIN]);
		}
	}
}
