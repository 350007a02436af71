// Data migration from the title (send, receive, lock, cancel) on two data folders, against the game server stand-in.
using System;
using System.Linq;
using Xunit;
using StandInServer;
using bririlin.unity.io;
using bririlin.unity.system;
using main;

namespace Tests
{
	public class MigrationTests : IDisposable
	{
		private readonly Server server_ = Server.Start();

		public void Dispose()
		{
			server_.Dispose();
		}

		private static bririlin.unity.form.FormBase Top()
		{
			return BririlinBase.GetInstance().GetFormManager().GetTopForm();
		}

		private Device Title(string dir = null)
		{
			Device d = new Device(dir, server_.BaseUrl + "/");
			FriendTests.Until(d, () => Top() is form.TitleForm && d.Shows("ﾃﾞｰﾀ"));
			return d;
		}

		/// <summary>A data folder with a game started (and saved) on slot 0.</summary>
		private string GameDevice()
		{
			Device d = Title();
			d.Key("ok");
			FriendTests.Until(d, () => d.Shows("主人公を選んでください"));
			d.Key("ok");
			FriendTests.Until(d, () => Top() is form.GameForm);
			return d.DataDir;
		}

		private static void OpenMigration(Device d)
		{
			if (!d.Shows("ﾃﾞｰﾀ移行")) {
				d.Key("up");
				FriendTests.Until(d, () => d.Shows("ﾃﾞｰﾀ移行"));
			}
			d.Key("right");
			d.Key("ok");
			FriendTests.Until(d, () => d.Shows("ゲームデータを受け取る"));
		}

		/// <summary>Sends the device's saves; answers the data code shown.</summary>
		private static string Send(Device d)
		{
			OpenMigration(d);
			d.Key("ok");
			FriendTests.Until(d, () => d.Shows("ゲームデータの移行を始めます"));
			d.Key("ok");
			FriendTests.Until(d, () => d.Shows("ﾃﾞｰﾀｺｰﾄﾞ『"));
			string code = AppData.GetInstance().sysSave_.strs[SystemData.S_MEG_ID];
			Assert.True(d.Shows(code));
			return code;
		}

		private static void Receive(Device d, string code)
		{
			OpenMigration(d);
			d.Key("down");
			d.Type(code);
			d.Key("ok");
		}

		[Fact]
		public void SentSavesComeDownOnAnotherDeviceWhichRestartsWithThem()
		{
			string da = GameDevice();
			Device a = Title(da);
			string code = Send(a);
			byte[] saved = RecordStore.ReadRecord(0, SaveData.RECORD_FILE);
			a.Key("ok");
			a.Frames(30);
			Assert.True(Top() is form.TitleForm && a.Shows(code), a.Screen());

			Device b = Title();
			Receive(b, code);
			FriendTests.Until(b, () => UnityEngine.AndroidPlugins.BririlinPlugin.Dialogs().Any(s => s.Contains("データの移行が完了しました")));
			FriendTests.Until(b, () => Top() is form.TitleForm && b.Shows("スタート"));
			Assert.Equal(saved, RecordStore.ReadRecord(0, SaveData.RECORD_FILE));
			Assert.Equal(AppData.MIG_NONE, (int)AppData.GetInstance().sysSave_.ints[SystemData.I_SHOW_MIGRATION]);

			a = Title(da);
			Assert.True(a.Shows(code));
			FriendTests.Until(a, () => a.Shows("こちらのアプリは削除して下さい"));
		}

		[Fact]
		public void SavesOfADeviceWithNoGameLeaveTheReceiverWithNoGame()
		{
			string code = Send(Title());
			Device b = Title(GameDevice());
			Receive(b, code);
			FriendTests.Until(b, () => UnityEngine.AndroidPlugins.BririlinPlugin.Dialogs().Any(s => s.Contains("データの移行が完了しました")));
			FriendTests.Until(b, () => Top() is form.TitleForm && b.Shows("スタート"));
			Assert.Null(RecordStore.ReadRecord(0, SaveData.RECORD_FILE));
			b.Key("ok");
			FriendTests.Until(b, () => b.Shows("主人公を選んでください"));
		}

		[Fact]
		public void ACancelledSendUnlocksTheDevice()
		{
			Device a = Title();
			Send(a);
			a.Key("soft2");
			FriendTests.Until(a, () => a.Shows("データ移行を中止します"));
			a.Key("left");
			a.Key("ok");
			FriendTests.Until(a, () => !a.Shows("ﾃﾞｰﾀｺｰﾄﾞ『") && a.Shows("スタート"));
			Assert.Equal(AppData.MIG_NONE, (int)AppData.GetInstance().sysSave_.ints[SystemData.I_SHOW_MIGRATION]);
		}

		[Fact]
		public void AWrongCodeShowsTheServersError()
		{
			Device b = Title();
			Receive(b, "WRONGCODE1");
			FriendTests.Until(b, () => b.Shows("データコードが正しくありません"));
		}
	}
}
