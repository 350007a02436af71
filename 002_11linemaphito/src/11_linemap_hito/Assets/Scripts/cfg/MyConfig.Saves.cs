namespace cfg
{
	public partial class MyConfig
	{
		// 読み込んだセーブを直す (研究所の無いままクエストを終えたセーブに、そのクエストの遅延イベントを起こし直す)
		public static bool PATCH = true;
	}
}
