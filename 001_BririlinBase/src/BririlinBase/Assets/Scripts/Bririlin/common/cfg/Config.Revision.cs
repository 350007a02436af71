namespace bririlin.common.cfg
{
public partial class Config
{
	// バージョン (Config.Create でゲームの MyConfig の同じ名前の値になる)
	public static int  MAJOR_REVISION      = 1;
	public static int  MINOR_REVISION      = 0;
}
}
