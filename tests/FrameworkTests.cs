using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using bririlin.common.cfg;
using bririlin.common.template.formmanager1;
using bririlin.unity.ad;
using bririlin.unity.analytics;
using bririlin.unity.form;
using bririlin.unity.native;
using bririlin.unity.system;
using bririlin.unity.ui;
using bririlin.unity.util;
using UnityEngine;
using Xunit;
using AdMobViewStandIn = UnityEngine.AndroidPlugins.AdMobView;
using InterstitialStandIn = UnityEngine.AndroidPlugins.Interstitial;
using PluginStandIn = UnityEngine.AndroidPlugins.BririlinPlugin;
using AdMobView = bririlin.unity.ad.AdMobView;
using Graphics = bririlin.unity.ui.Graphics;

// The framework's parts (texts and soft labels, config, banner and interstitial ads, page-view analytics, the form
// stack), called as their callers call them, on an Android device build.
public class FrameworkTests
{
	// a device whose language is chosen anew (Language caches it)
	class Lang : Language
	{
		public static void Use(SystemLanguage l)
		{
			Application.systemLanguage = l;
			Config.LANGUAGE = -1;
			language_ = -1;
		}
	}

	class StartedBase : BririlinBase
	{
		public StartedBase()
		{
			SendMessage("Awake");
			isStart_ = true;
		}
	}

	class Form : FormBase
	{
		public string log_ = "";
		public bool main_ = true;
		public Form(int id) : base(id) { }
		public override bool Init() { log_ += "i"; return true; }
		public override bool Update() { log_ += "u"; return true; }
		public override void Suspend() { log_ += "s"; }
		public override bool Resume() { log_ += "r"; return true; }
		public override bool Finish() { log_ += "f"; return true; }
		public override bool CheckMainWindow() { return main_; }
	}

	static IApplication NewApp()
	{
		Config.APPLI_TYPE = Config.APPLITYPE_ANDROID;
		Config.UNITY_EDITOR = false;
		return new IApplication(240, 400);
	}

	static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "fwtest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	// runs job on a game thread while this (UI) thread runs the UI queue and calls frame() each frame
	static void RunOffUiThread(IApplication app, Action job, Action frame = null)
	{
		Exception error = null;
		Thread th = new Thread(() => { try { job(); } catch (Exception e) { error = e; } });
		th.Start();
		while (!th.Join(5)) {
			app.RunUiQueue();
			frame?.Invoke();
		}
		if (error != null) throw error;
	}

	static void PumpUntil(IApplication app, Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) {
			app.RunUiQueue();
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	[Fact]
	public void TranslatesTextsAndSoftLabelsForTheDeviceLanguage()
	{
		Lang.Use(SystemLanguage.English);
		Assert.True(Language.English());
		Assert.Equal("English.lproj", Language.GetFolder());
		Assert.Equal("Yes", Language.TranslateText("はい"));
		Assert.Equal("Yr 3 Mn 4 Wk 1", Language.LT("<0>年<1>月<2>週", "3\t4\t1"));
		Assert.Equal("Back", Language.TranslateSoftLabel("戻る"));
		Language.SetTextTable(new string[][] { new string[] { "<co=FF0000>飛行機</co>", "<co=ff0000>Plane</co>" } });
		Language.SetSoftLabelTable(new string[][] { new string[] { "飛ぶ", "Fly" } });
		Assert.Equal("<co=ff0000>Plane</co>", Language.TranslateText("<co=FF0000>飛行機</co>"));
		Assert.Equal("Fly", Language.TranslateSoftLabel("飛ぶ"));
		Language.SetTextTable(null);
		Language.SetSoftLabelTable(null);

		Lang.Use(SystemLanguage.Japanese);
		Assert.True(Language.Japanese());
		Assert.Equal("はい", Language.TranslateText("はい"));
		Lang.Use(SystemLanguage.Japanese);
		Config.LANGUAGE = Language.ENGLISH;
		Assert.True(Language.English());
		Config.LANGUAGE = -1;
	}

	[Fact]
	public void AnUnknownTextComesBackUnchanged()
	{
		Lang.Use(SystemLanguage.English);
		Assert.Equal("未知の文\t二つ目", Language.TranslateText("未知の文\t二つ目"));
		Assert.Equal("見知らぬ行\nつづき", Language.TranslateText("見知らぬ行\nつづき"));
	}

	class GameConfig
	{
		public static int APPLI_TYPE = Config.APPLITYPE_IPHONE;
		public static int PID = 77;
		public static string APPLI_NAME = "lm_android_en";
		public static int NOT_IN_CONFIG = 5;
	}

	// a game config derived from Config: its fields include the constants it inherits
	class DerivedConfig : Config
	{
		public static new int PID = 78;
	}

	[Fact]
	public void ConfiguresTheAppFromAGameConfig()
	{
		int pid = Config.PID;
		string name = Config.APPLI_NAME;
		try {
			Lang.Use(SystemLanguage.English);
			NewApp();
			Config.Create(typeof(GameConfig));
			Assert.Equal(Config.APPLITYPE_ANDROID, Config.APPLI_TYPE);
			Assert.Equal(77, Config.PID);
			Config.Init(null);
			Assert.Equal("http://games.example/j7hjT4ua/gm77/regist.php?&pid=77", Config.URL_REGIST);
			Assert.Equal("http://games.example/j7hjT4ua/gm77/903/php/", Config.URL_PHP);
			Assert.Equal("http://games.example/android/en/?pid=77&from=on50", Config.URL_SITE);
			Assert.Equal("a.png b.ogg", Config.ConvertExtension("a.gif b.mld"));
			SystemInfo.deviceModel = "ASH-SH01";
			Assert.True(Config.CheckVRAM());
			Assert.Equal("ASH-SH01", Config.GetPlatform());
			Config.Create(typeof(DerivedConfig));
			Assert.Equal(78, Config.PID);
		} finally {
			Config.PID = pid;
			Config.APPLI_NAME = name;
		}
	}

	[Fact]
	public void BannerAdLoadsStartsReportsItsHeightAndIsRemoved()
	{
		IApplication app = NewApp();
		Config.AD_SIZE = 4;
		AdMobPlugin.Init();
		RunOffUiThread(app, () => {
			AdMobView view = new AdMobView(AdMobPlugin.CreateAdMobView(Config.AD_SIZE, "ca-app-pub-1/2"));
			view.Start();
			Assert.True(view.IsStart());
			while (!view.IsLoad()) Thread.Sleep(5);
			// smart banner on an 800px, 240dpi screen: 50dp = 75px; the game's screen is half as wide
			Assert.Equal(37, AdMobView.GetAdHeight());
			view.Dispose();
		});
		Assert.Null(AdMobViewStandIn.Current);
		Assert.Equal(0, AdMobView.GetAdHeight());
		Config.AD_SIZE = 0;
	}

	[Fact]
	public void InterstitialAdShowsLoadingThenTheAdUntilClosed()
	{
		IApplication app = NewApp();
		Lang.Use(SystemLanguage.English);
		AdMobPlugin.Init();
		InterstitialAd ad = new InterstitialAd();
		ad.SetAdUnitId("@ja ca-app-pub-ja/1 @en ca-app-pub-en/2");
		Assert.True(ad.Load());
		Assert.Equal(InterstitialAd.State.Load, ad.GetState());
		Assert.False(ad.IsLoaded());
		int shown = InterstitialStandIn.ShownCount;
		Graphics g = new Graphics();
		string loading = null;
		RunOffUiThread(app, ad.Show, () => {
			ScreenRenderer.BeginFrame();
			InterstitialAd.DrawLoading(g);
			ScreenRenderer.EndFrame();
			Primitive text = ScreenRenderer.LastFrame().FirstOrDefault(p => p.Kind == PrimitiveKind.Text);
			loading = loading ?? text?.Text;
			Assert.Equal(100, g.GetScale());
		});
		Assert.StartsWith("Loading Advert", loading);
		Assert.Equal(shown + 1, InterstitialStandIn.ShownCount);
		Assert.Equal(InterstitialAd.State.None, ad.GetState());
	}

	[Fact]
	public void LoadWithoutAnAdUnitIdThrows()
	{
		NewApp();
		AdMobPlugin.Init();
		Assert.Throws<ArgumentException>(() => new InterstitialAd().Load());
	}

	[Fact]
	public void PageViewsAreKeptAndReachTheCollectorOnceStarted()
	{
		using (StandInServer.Server server = StandInServer.Server.Start()) {
			IApplication app = NewApp();
			NewDataFolder();
			new StartedBase();
			Config.URL_ANALYTICS = server.BaseUrl + "/collect";
			PluginStandIn.InstallReferrer = "utm_source=shop";
			AnalyticsTracker.Setup();
			AnalyticsTracker.TrackPageView(true, "UA-1-1", "title", "start");
			Assert.Contains("tid=UA-1-1", PlayerPrefs.GetString("_AnalyticsTracker", null));
			AnalyticsTracker.DispatchPageView();
			HttpClient http = new HttpClient();
			string hits = "";
			PumpUntil(app, () => (hits = http.GetStringAsync(server.BaseUrl + "/collect/hits").Result).Split('\n').Length == 3
				&& PlayerPrefs.GetString("_AnalyticsTracker", null) == "1");
			Assert.Contains("dp=%2Fcom.example.game%2Freferrer%2Futm_source%3Dshop", hits);
			Assert.Contains("an=game&dp=%2Fcom.example.game%2Ftitle%2Fstart", hits);
			PluginStandIn.InstallReferrer = null;
		}
	}

	[Fact]
	public void AFailedSendCountsARetryAndKeepsTheHit()
	{
		IApplication app = NewApp();
		string dir = NewDataFolder();
		new StartedBase();
		AnalyticsTracker.Setup();
		Config.URL_ANALYTICS = "http://127.0.0.1:1/collect";
		AnalyticsTracker.TrackPageView(false, "UA-1-1", "menu");
		AnalyticsTracker.DispatchPageView();
		PumpUntil(app, () => PlayerPrefs.GetString("_AnalyticsTracker", null).Contains("\t1\t"));
		// the next start on the same data folder reads it back and sends it, with no other call
		using (StandInServer.Server server = StandInServer.Server.Start()) {
			string kept = PlayerPrefs.GetString("_AnalyticsTracker", null);
			PlayerPrefs.SetString("_AnalyticsTracker", kept.Replace("http://127.0.0.1:1/collect", server.BaseUrl + "/collect"));
			PlayerPrefs.Save();
			System.Reflection.FieldInfo sending = typeof(AnalyticsTracker).GetField("thread_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			PumpUntil(app, () => sending.GetValue(null) == null);
			Tests.Device d = new Tests.Device(dir);
			for (int i = 0; i < 500 && PlayerPrefs.GetString("_AnalyticsTracker", null) != "1"; i++) {
				d.Frame();
			}
			Assert.Contains("dp=%2Fmenu", new HttpClient().GetStringAsync(server.BaseUrl + "/collect/hits").Result);
		}
	}

	[Fact]
	public void FormStackRunsItsFormsAndSetsSoftLabelsOnTheCanvas()
	{
		Lang.Use(SystemLanguage.English);
		Canvas canvas = new Canvas();
		FormManagerBase manager = new FormManagerBase();
		Form main = new Form(1), sub = new Form(2) { main_ = false };
		manager.Push(null, main);
		manager.Update();
		main.SetSoftLabel("戻る", "はい");
		Assert.Equal("Back", canvas.GetSoftLabel(0));
		Assert.Equal("Yes", canvas.GetSoftLabel(1));
		Assert.True(main.Push(sub));
		manager.Update();
		Assert.True(main.IsAlive() && sub.IsAlive());
		Assert.True(sub.ProcessBackKey());
		Assert.False(main.ProcessBackKey());
		Assert.True(sub.Pop());
		manager.Update();
		Assert.False(sub.IsAlive());
		Assert.Equal("iusru", main.log_);
		Assert.Equal("iuf", sub.log_);
	}

	[Fact]
	public void SetSoftLabelDoesNothingWhileTheFormIsNotUsable()
	{
		Canvas canvas = new Canvas();
		FormManagerBase manager = new FormManagerBase();
		Form main = new Form(1), sub = new Form(2);
		main.SetSoftLabel("a", "b");
		Assert.Null(canvas.GetSoftLabel(0));
		manager.Push(null, main);
		main.Push(sub);
		main.SetSoftLabel("c", "d");
		Assert.Null(canvas.GetSoftLabel(0));
		Assert.Equal("", main.GetLeftSoftLabel());
	}
}
