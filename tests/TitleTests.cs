using System.IO;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.system;
using form;
using main;
using Tests;
using Xunit;

// The title screen and the start of a game, driven through the start and the input stand-in.
public class TitleTests
{
	// a Japanese device (Language keeps the language of the tests before)
	class Lang : bririlin.unity.util.Language
	{
		public static void Japanese()
		{
			UnityEngine.Application.systemLanguage = UnityEngine.SystemLanguage.Japanese;
			Config.LANGUAGE = -1;
			language_ = -1;
		}
	}

	static bririlin.unity.form.FormBase Top()
	{
		return BririlinBase.GetInstance().GetFormManager().GetTopForm();
	}

	static bool WaitForForm<T>(Device d, int maxFrames = 600)
	{
		for (int i = 0; i < maxFrames && !(Top() is T); i++)
		{
			d.Frame();
		}
		return Top() is T;
	}

	static Device Title(string dir = null)
	{
		Lang.Japanese();
		Device d = new Device(dir);
		Assert.True(WaitForForm<TitleForm>(d), d.Screen());
		Assert.True(d.WaitFor("スタート"), d.Screen());
		return d;
	}

	static string Leader()
	{
		return ((data.Character)AppData.GetInstance().members_.ElementAt(0)).name_;
	}

	// a device with a game started on slot 0 with the second candidate, kept by the new game's save
	static string NewGameDevice()
	{
		Device d = Title();
		d.Key("ok");
		Assert.True(d.WaitFor("主人公を選んでください"), d.Screen());
		d.Key("down");
		d.Key("ok");
		Assert.True(WaitForForm<GameForm>(d), d.Screen());
		return d.DataDir;
	}

	static void Corrupt(int record)
	{
		RecordStore.WriteRecord(0, record, new byte[] { 1, 2, 3, 4, 5 });
	}

	[Fact]
	public void TitleComesUpWithItsMenuAndVersion()
	{
		Device d = Title();
		Assert.IsType<TitleForm>(Top());
		Assert.True(d.Shows("ﾃﾞｰﾀ移行"));
		Assert.True(d.Shows("ver1.05"));
		Assert.True(d.Shows("終了"));
	}

	[Fact]
	public void TheTitlesMusicRepeatsAndASoundEffectPlaysOnce()
	{
		Title();
		System.Threading.Thread.Sleep(3500); // the title's thread has changed the logo's music to the title's (at 3.4 s)
		bririlin.unity.ui.SoundPlayer[] players = AppData.GetInstance().resSound_.sound;
		UnityEngine.AudioClip clip = UnityEngine.AudioClip.Create("short", 50, 1, 1000, false);
		players[AppData.SND_BGM].Play(clip);
		players[AppData.SND_SE].Play(clip);
		System.Threading.Thread.Sleep(150);
		Assert.Equal(bririlin.unity.ui.SoundPlayer.ST_PLAYING, players[AppData.SND_BGM].GetState());
		Assert.Equal(bririlin.unity.ui.SoundPlayer.ST_STOP, players[AppData.SND_SE].GetState());
	}

	[Fact]
	public void StartOnAnEmptySlotRunsTheNewGameDialogAndReachesTheGame()
	{
		NewGameDevice();
		Assert.Equal("ソラ", Leader());
		Assert.True(AppData.GetInstance().frmGame_.openPub_);
		Assert.NotNull(RecordStore.ReadRecord(0, SaveData.RECORD_FILE));
	}

	[Fact]
	public void StartOnASavedSlotLoadsItAndAdvancesTheDebugTime()
	{
		string dir = NewGameDevice();
		Device d = Title(dir);
		d.Key("ok");
		Assert.True(d.WaitFor("時間を進める"), d.Screen());
		d.Key("up");
		d.Key("up");
		d.Key("ok");
		Assert.True(WaitForForm<GameForm>(d), d.Screen());
		Assert.Equal("ソラ", Leader());
		Assert.Equal(2 * 3600000L, (long)AppData.GetInstance().save_.lngs[SaveData.L_DEBUG_RESTTIME]);
	}

	[Fact]
	public void ADamagedSaveIsLoadedFromItsMirrorAndRepairedAndCancellingTheDebugTimeStays()
	{
		string dir = NewGameDevice();
		byte[] mirror = RecordStore.ReadRecord(0, SaveData.RECORD_MIRROR);
		Corrupt(SaveData.RECORD_FILE);

		Device d = Title(dir);
		d.Key("ok");
		Assert.True(d.WaitFor("時間を進める"), d.Screen());
		Assert.Equal(mirror, RecordStore.ReadRecord(0, SaveData.RECORD_FILE));
		d.Key("soft2");
		d.Frames(20);
		Assert.IsType<TitleForm>(Top());
		Assert.NotNull(AppData.GetInstance().save_);
	}

	[Fact]
	public void ADamagedSaveWithABackupAsksAndOnYesLoadsTheBackup()
	{
		string dir = NewGameDevice();
		BririlinBase.GetInstance().SaveAll();
		byte[] backup = RecordStore.ReadRecord(0, SaveData.RECORD_FILE);
		BririlinBase.GetInstance().SaveAll();
		Corrupt(SaveData.RECORD_FILE);
		Corrupt(SaveData.RECORD_MIRROR);

		Device d = Title(dir);
		d.Key("ok");
		Assert.True(d.WaitFor("１つ前のデータへ戻しますか"), d.Screen());
		d.Key("ok");
		Assert.True(d.WaitFor("時間を進める"), d.Screen());
		d.Key("ok");
		Assert.True(WaitForForm<GameForm>(d), d.Screen());
		Assert.Equal(backup, RecordStore.ReadRecord(0, SaveData.RECORD_FILE));
		Assert.Equal("ソラ", Leader());
	}

	[Fact]
	public void ADamagedSaveWithoutABackupOnlySaysSoAndStaysOnTheTitle()
	{
		string dir = NewGameDevice();
		Corrupt(SaveData.RECORD_FILE);
		Corrupt(SaveData.RECORD_MIRROR);

		Device d = Title(dir);
		d.Key("ok");
		Assert.True(d.WaitFor("ロードに失敗しました"), d.Screen());
		Assert.False(d.Shows("戻しますか"));
		d.Key("ok");
		d.Frames(20);
		Assert.IsType<TitleForm>(Top());
		Assert.False(d.QuitRequested);
	}

	[Fact]
	public void RightSoftKeyAsksToQuitNoStaysYesQuits()
	{
		Device d = Title();
		d.Key("soft2");
		Assert.True(d.WaitFor("ゲームを終了します"), d.Screen());
		d.Key("ok");
		d.Frames(5);
		Assert.IsType<TitleForm>(Top());
		Assert.False(d.QuitRequested);

		d.Key("soft2");
		Assert.True(d.WaitFor("ゲームを終了します"), d.Screen());
		d.Key("left");
		d.Key("ok");
		d.Frames(5);
		Assert.True(d.QuitRequested);
	}

	[Fact]
	public void LeftSoftKeyOpensTheSite()
	{
		Device d = Title();
		d.Screen();
		d.Key("soft1");
		Assert.Contains("browser: " + Config.URL_SITE, d.Screen());
		Assert.StartsWith("http://games.example/android/", Config.URL_SITE);
	}
}
