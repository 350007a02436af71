namespace bririlin.common.cfg
{
public partial class Config
{
	// アクセス解析の送信先
	public static string URL_ANALYTICS     = "https://ssl.google-analytics.com/collect";
}
}
