namespace bririlin.unity.ui
{
	/// <summary>
	/// アプリのイベント (フォームの ProcessEvent に渡される)
	/// </summary>
	public class AppEvent
	{
	}
}
