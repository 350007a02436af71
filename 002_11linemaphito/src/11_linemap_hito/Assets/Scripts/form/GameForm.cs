namespace form
{
	/// <summary>
	/// ゲーム本編のフォーム
	/// </summary>
	public class GameForm : MyFormBase
	{
		public const int FORMID_GAME = 3;

		// ゲーム画面の範囲
		public const int VIEW_X = 0;
		public const int VIEW_Y = 0;
		public const int VIEW_W = MyApp.CRYSTAL_WIDTH;
		public const int VIEW_H = MyApp.CRYSTAL_HEIGHT;

		public bool openPub_;		//!< 酒場から始める

		public GameForm() : base(FORMID_GAME)
		{
		}

		public override bool Init()
		{
			base.Init();
			// ゲームの前にニックネームを入力してもらう
			if (!system.friend.MyFriend.GetInstance().CheckRegistFriend())
			{
				Push(system.friend.FriendData.GetInstance().GetCurrentForm());
			}
			return true;
		}
	}
}
