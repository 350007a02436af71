namespace views
{
	/// <summary>
	/// ゲーム画面の寸法
	/// </summary>
	public class Part1GameView
	{
		public static int GameWidth = MyApp.CRYSTAL_WIDTH;
	}
}
