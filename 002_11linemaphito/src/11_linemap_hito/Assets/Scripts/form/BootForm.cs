using bririlin.unity.io;
using bririlin.unity.ui;
using main;

namespace form
{
	/// <summary>
	/// 起動: システムデータとリソースを読んでタイトルへ
	/// </summary>
	public class BootForm : MyFormBase
	{
		public const int FORMID_BOOT = 0;

		// リソースのレコード (store 1)
		public const int RC_RES_COMMON	= 21;
		public const int RC_RES_GAME	= 22;
		public const int RC_RES_SOUND	= 24;

		public bool migrationReboot_;		//!< データ移行の後の再起動

		public BootForm() : base(FORMID_BOOT)
		{
		}

		public override bool Init()
		{
			base.Init();
			SetSoftLabel(0, 0);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			apdat_.LoadSystem(null);
			if (migrationReboot_)
			{
				// 移行されたデータで始め直す
				migrationReboot_ = false;
				apdat_.reservedAllInit_ = true;
			}
			if (apdat_.resCom_ == null)
			{
				apdat_.resCom_ = new ResourceManager();
				apdat_.resCom_.Load(RecordStore.ReadRecord(1, RC_RES_COMMON), 3);
			}
			if (apdat_.resGame_ == null)
			{
				apdat_.resGame_ = new ResourceManager();
				apdat_.resGame_.Load(RecordStore.ReadRecord(1, RC_RES_GAME), 3);
			}
			if (apdat_.resSound_ == null)
			{
				apdat_.resSound_ = new SoundManager(SoundPlayer.AUDIO_SND, SoundPlayer.AUDIO_WAV);
				apdat_.resSound_.Load(RecordStore.ReadRecord(1, RC_RES_SOUND));
			}
			return formMan_.ChangeCurrentForm(new TitleForm());
		}
	}
}
