using bririlin.unity.ui;

namespace bririlin.unity.system
{
	public partial class BririlinBase
	{
		/// <summary>
		/// ゲームデータとシステムデータを保存する
		/// </summary>
		public void SaveAll()
		{
			SaveRecorder.GetRecorder().SaveAll();
		}

		/// <summary>
		/// システムデータ (フレンドのデータを含む) を保存する
		/// </summary>
		public void Save()
		{
			SaveRecorder.GetRecorder().Save();
		}
	}
}
