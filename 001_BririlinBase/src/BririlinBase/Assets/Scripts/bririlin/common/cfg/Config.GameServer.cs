namespace bririlin.common.cfg
{
public partial class Config
{
	// ゲームサーバー (フレンド, ゲームデータ, データ移行) の場所. 初期値は Config.Init が Android 用に作る URL_PHP
	public static string URL_GAME_SERVER   = "http://games.example/j7hjT4ua/gm25/903/php/";
}
}
