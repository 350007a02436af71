using bririlin.unity.ui;

/// <summary>
/// ゲームのアプリケーション
/// </summary>
public class MyApp : IApplication
{
	public const int CRYSTAL_WIDTH	= 240;		//!< ゲーム画面の幅
	public const int CRYSTAL_HEIGHT	= 320;		//!< ゲーム画面の高さ

	/// <summary>
	/// サウンドと端末の設定
	/// </summary>
	public class SoundSetting
	{
		public bool isPlay_ = true;			//!< BGM
		public bool isSePlay_ = true;		//!< SE
		public bool isVibration_ = true;	//!< バイブ
		public bool isOrientation_ = false;	//!< 画面回転 (左)
	}

	public static readonly SoundSetting sound_ = new SoundSetting();

	public MyApp() : base(CRYSTAL_WIDTH, CRYSTAL_HEIGHT)
	{
	}
}
