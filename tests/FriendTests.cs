// The friend system (FriendForm) on devices driven as the example drives them, against the game server stand-in.
using System;
using Xunit;
using StandInServer;
using bririlin.unity.form;
using bririlin.unity.system;
using system.form;
using system.friend;

namespace Tests
{
	public class FriendTests : IDisposable
	{
		private readonly Server server_ = Server.Start();

		public void Dispose()
		{
			server_.Dispose();
		}

		private static FormManager Forms
		{
			get { return BririlinBase.GetInstance().GetFormManager(); }
		}

		/// <summary>Runs frames until c holds (at most 15 s of frames).</summary>
		internal static void Until(Device d, Func<bool> c)
		{
			for (int i = 0; i < 1500 && !c(); i++) {
				d.Frame();
			}
			Assert.True(c(), d.Screen());
		}

		internal Device Start(string dir = null)
		{
			Device d = new Device(dir, server_.BaseUrl + "/");
			Assert.True(d.WaitFor("スタート", 2000));
			return d;
		}

		/// <summary>A new game on slot 0: the game form opens the nickname entry of a device with no nickname.</summary>
		private Device NewGame(string dir = null)
		{
			Device d = Start(dir);
			d.Key("ok");
			Until(d, () => d.Shows("主人公を選んでください"));
			d.Key("ok");
			Until(d, () => IsTop(FriendForm.TYPE_INPUT_NAME));
			return d;
		}

		private static bool IsTop(int type)
		{
			FriendForm f = Forms.GetTopForm() as FriendForm;
			return f != null && f.type_ == type;
		}

		/// <summary>The list's empty rows on the page shown.</summary>
		private static int EmptyRows(Device d)
		{
			return d.Texts().FindAll(t => t.Text == "フレンドを探す").Count;
		}

		/// <summary>A device with the nickname registered, back on the game form.</summary>
		private Device Register(string name, string dir = null)
		{
			Device d = NewGame(dir);
			d.Type(name);
			d.Key("ok");
			d.Key("down");
			d.Key("ok");
			Until(d, () => Forms.GetTopForm() is form.GameForm);
			return d;
		}

		/// <summary>Opens the friend list from the title's フレンド and reads through what the first visit shows before it.</summary>
		private static void OpenList(Device d)
		{
			d.Key("right");
			d.Key("ok");
			ReadToList(d);
		}

		private static void ReadToList(Device d)
		{
			Until(d, () => {
				if (IsTop(FriendForm.TYPE_FRIEND_LIST) && !d.Shows("通信中")) {
					return true;
				}
				if (!(Forms.GetTopForm() is FriendForm f && f.type_ == FriendForm.TYPE_FRIEND_LIST)) {
					d.Key("ok");
				}
				return false;
			});
			d.Frames(2);
		}

		[Fact]
		public void TwoDevicesBecomeFriendsBySearchApplyAndApprove()
		{
			string da = Device.NewDataDir();
			string db = Device.NewDataDir();
			Register("alice", da);
			string aliceId = FriendData.GetInstance().GetFriendID();
			Assert.Equal(9, aliceId.Length);

			Register("bob", db);
			Device b = Start(db);
			OpenList(b);
			b.Key("ok");
			Until(b, () => IsTop(FriendForm.TYPE_SEARCH));
			b.Type(aliceId);
			b.Key("ok");
			b.Key("down");
			b.Key("ok");
			Until(b, () => b.Shows("申請する"));
			Assert.True(b.Shows("aliceさん"));
			b.Key("ok");
			Until(b, () => b.Shows("に申請しました。"));

			Device a = Start(da);
			OpenList(a);
			Assert.True(a.Shows("bobさん") && a.Shows("から申請があります。"), a.Screen());
			a.Key("ok");
			Until(a, () => a.Shows("承認する"));
			a.Key("ok");
			Until(a, () => a.Shows("を承認しました。"));
			a.Frames(30);
			a.Key("ok");
			Until(a, () => IsTop(FriendForm.TYPE_FRIEND_LIST) && !a.Shows("通信中"));
			Assert.True(a.Shows("bobさん") && !a.Shows("から申請があります。"), a.Screen());

			b = Start(db);
			OpenList(b);
			Assert.True(b.Shows("aliceさん"), b.Screen());
		}

		[Fact]
		public void EmptyBlankAndUnusableNicknamesAreRefused()
		{
			Device d = NewGame();
			d.Key("down");
			foreach (string[] c in new string[][] {
				new string[] { null, "ﾆｯｸﾈｰﾑを入力してください" },
				new string[] { "   ", "空白以外で入力してください" },
				new string[] { "a<b>", "利用できない文字があります" } }) {
				if (c[0] != null) {
					d.Key("up");
					d.Type(c[0]);
					d.Key("ok");
					d.Key("down");
				}
				d.Key("ok");
				Until(d, () => d.Shows(c[1]));
				d.Key("ok");
				Until(d, () => IsTop(FriendForm.TYPE_INPUT_NAME));
			}
			Assert.False(MyFriend.GetInstance().CheckRegistFriend());
		}

		[Fact]
		public void SearchRefusesAnEmptyOwnOrUnknownId()
		{
			Device d = Start(Register("carol").DataDir);
			string own = FriendData.GetInstance().GetFriendID();
			OpenList(d);
			d.Key("ok");
			Until(d, () => IsTop(FriendForm.TYPE_SEARCH));
			foreach (string[] c in new string[][] {
				new string[] { null, "フレンドIDを入力してください" },
				new string[] { own, "自分以外のフレンドIDを" },
				new string[] { "12345", "ID:12345のユーザーは見つかりません" } }) {
				if (c[0] != null) {
					d.Key("up");
					d.Type(c[0]);
					d.Key("ok");
				}
				d.Key("down");
				d.Key("ok");
				Until(d, () => d.Shows(c[1]));
				d.Key("ok");
				Until(d, () => IsTop(FriendForm.TYPE_SEARCH) && !d.Shows(c[1]));
			}
		}

		[Fact]
		public void TheTitleOffersARegisteredUserAFriendMenuAndARandomUserToApplyTo()
		{
			string db = Device.NewDataDir();
			Register("alice");
			Register("bob", db);
			Device b = Start(db);
			b.Key("right");
			Assert.True(b.Shows("フレンド"), b.Screen());
			b.Key("ok");
			ReadToList(b);
			b.Key("soft2");
			Until(b, () => b.Shows("申請してみる"));
			Assert.True(b.Shows("aliceさん"), b.Screen());
			Device.ScreenText banner = b.Texts().Find(t => t.Text == "申請してみる");
			b.Touch(banner.X, banner.Y);
			Until(b, () => IsTop(FriendForm.TYPE_APPLY) && b.Shows("申請する"));
			b.Key("ok");
			Until(b, () => b.Shows("に申請しました。"));
		}

		[Fact]
		public void ARefusedRequestAndADeletedFriendAreGoneFromBothSides()
		{
			string da = Device.NewDataDir();
			string db = Device.NewDataDir();
			Register("alice", da);
			string aliceId = FriendData.GetInstance().GetFriendID();
			Register("bob", db);
			string bobId = FriendData.GetInstance().GetFriendID();
			FriendData.GetInstance().CgiApplyFriend(aliceId);
			Register("carol");
			FriendData carol = FriendData.GetInstance();
			carol.CgiApplyFriend(aliceId);

			Device a = Start(da);
			FriendData.GetInstance().CgiApproveFriend(bobId);
			OpenList(a);
			Assert.True(a.Shows("carolさん") && a.Shows("から申請があります。") && a.Shows("bobさん"), a.Screen());
			a.Key("ok");
			Until(a, () => a.Shows("拒否する"));
			a.Key("right");
			a.Key("ok");
			Until(a, () => a.Shows("※相手には通知されません※"));
			a.Key("ok");
			Until(a, () => IsTop(FriendForm.TYPE_FRIEND_LIST) && !a.Shows("通信中"));
			Assert.False(a.Shows("から申請があります。"), a.Screen());
			Assert.Equal(4, EmptyRows(a));

			a.Key("ok");
			Until(a, () => a.Shows("削除する"));
			a.Key("ok");
			Until(a, () => a.Shows("を削除しますか?"));
			a.Key("ok");
			Until(a, () => IsTop(FriendForm.TYPE_FRIEND_LIST) && !a.Shows("通信中"));
			Assert.Equal(5, EmptyRows(a));

			Device b = Start(db);
			OpenList(b);
			Assert.Equal(5, EmptyRows(b));
		}

		[Fact]
		public void TheNewFriendBonusIsPaidOncePerFriendAndKeptByTheSave()
		{
			string db = Device.NewDataDir();
			Register("alice");
			FriendData alice = FriendData.GetInstance();
			Device b = Register("bob", db);
			FriendData fd = FriendData.GetInstance();
			fd.CgiApplyFriend(alice.GetFriendID());
			alice.CgiApproveFriend(fd.GetFriendID());
			fd.RefreshFriendList();
			Assert.Equal(1, fd.newFriendList_.Size());
			int money = Money();

			Forms.Push(new FriendForm(FriendForm.TYPE_NEW_FRIEND_BONUS1));
			Until(b, () => b.Shows("受け取る"));
			b.Key("ok");
			Until(b, () => {
				b.Key("ok");
				return Forms.GetTopForm() is form.GameForm;
			});
			Assert.Equal(money + fd.PLAY_NEW_FRIEND_BONUS, Money());
			fd.RefreshFriendList();
			Assert.Equal(0, fd.newFriendList_.Size());

			Start(db);
			main.AppData.GetInstance().LoadGame(0);
			Assert.Equal(money + fd.PLAY_NEW_FRIEND_BONUS, Money());
		}

		private static int Money()
		{
			return main.AppData.GetInstance().items_[data.ItemData.ID_MONEY].stock_;
		}

		[Fact]
		public void TellMyIdOpensTheMailerWithTheId()
		{
			Device d = Start(Register("dave").DataDir);
			string id = FriendData.GetInstance().GetFriendID();
			OpenList(d);
			Device.ScreenText tell = d.Texts().Find(t => t.Text == "IDを教える");
			d.Touch(tell.X + 10, tell.Y + 5);
			string[] mail = UnityEngine.AndroidPlugins.Utility.Mails()[^1];
			Assert.Equal(MyFriend.GetInstance().INTRODUCTION_SUBJECT, mail[0]);
			Assert.Contains(id, mail[1]);
		}

		[Fact]
		public void TheListShowsAFriendsGameDataFromTheServer()
		{
			string db = Device.NewDataDir();
			Register("alice");
			string aliceId = FriendData.GetInstance().GetFriendID();
			FriendData alice = FriendData.GetInstance();
			Register("bob", db);
			FriendData.GetInstance().CgiApplyFriend(aliceId);
			alice.CgiApproveFriend(FriendData.GetInstance().GetFriendID());
			// the test puts alice's challenge row on the server
			string row = "s_info=" + Uri.EscapeDataString("alice|1,2,3,500,ソラ") + "&rank=12&playpoint=34567&advstg=0";
			new bririlin.unity.io.HttpObject(true).Connect(server_.BaseUrl + FriendRoutes.PHP + "/gamedata/put?table=t_gamedata_chal&id=" + aliceId,
				System.Text.Encoding.UTF8.GetBytes(row), true);

			Device b = Start(db);
			OpenList(b);
			Assert.True(b.Shows("aliceさん") && b.Shows("34,567pt"), b.Screen());
			Assert.Equal(12, FriendForm.GetFriendInfo(int.Parse(aliceId)).Rank);
		}
	}
}
