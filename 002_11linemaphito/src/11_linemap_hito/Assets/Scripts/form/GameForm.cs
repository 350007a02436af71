namespace form
{
	/// <summary>
	/// ゲーム本編のフォーム
	/// </summary>
	public class GameForm : MyFormBase
	{
		public const int FORMID_GAME = 3;

		public bool openPub_;		//!< 酒場から始める

		public GameForm() : base(FORMID_GAME)
		{
		}
	}
}
