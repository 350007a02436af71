using System;
using System.Reflection;
using UnityEngine;
using bririlin.common.cfg;
using bririlin.unity.analytics;
using bririlin.unity.form;
using bririlin.unity.ui;
using Canvas = bririlin.unity.ui.Canvas;

namespace bririlin.unity.system
{
	/// <summary>
	/// フレームワークの起動クラス (Unity が生成し、Awake, Start, Update を呼ぶ)
	/// </summary>
	/// <remarks>
	/// ゲームのクラス (設定 cfg.MyConfig、アプリ MyApp、main.AppData) は名前で探す:
	/// Unity ではゲームと同じアセンブリ、ここではゲームのアセンブリ (読み込み済みのもの) から。
	/// </remarks>
	public class BririlinBase : MonoBehaviour
	{
		private const string GAME_CONFIG = "cfg.MyConfig";
		private const string GAME_APP = "MyApp";
		private const string GAME_DATA = "main.AppData";

		protected IApplication app_;
		protected Canvas canvas_;
		protected FormManager formMan_;
		protected object apdat_;

		protected static BririlinBase instance_;

		/// <summary>起動処理 (Start) が済んだか</summary>
		protected bool isStart_;

		void Awake()
		{
			instance_ = this;
		}

		public static BririlinBase GetInstance()
		{
			return instance_;
		}

		public bool IsStart()
		{
			return isStart_;
		}

		public FormManager GetFormManager()
		{
			return formMan_;
		}

		void Start()
		{
			Config.Create(FindGameType(GAME_CONFIG));
			Config.Init(null);

			app_ = (IApplication)Activator.CreateInstance(FindGameType(GAME_APP));
			canvas_ = new Canvas();
			bririlin.unity.surface.TouchManager.Reset();
			bririlin.unity.graphics.Offscreen.DisposeAll();
			formMan_ = new FormManager();

			Type dataType = FindGameType(GAME_DATA);
			apdat_ = Activator.CreateInstance(dataType);

			FormBase boot = (FormBase)dataType.GetField("frmBoot_").GetValue(apdat_);
			formMan_.Push(boot);
			isStart_ = true;

			// 開始済みになってから: 残っているヒットをすぐ送る
			AnalyticsTracker.Setup();
		}

		/// <summary>
		/// 1フレーム: タッチとキー、フォームの更新、UIスレッドの処理、描画
		/// </summary>
		void Update()
		{
			if (!isStart_) {
				return;
			}
			bririlin.unity.surface.TouchManager.Process(formMan_.GetTopForm(), canvas_);
			canvas_.UpdateKeys();
			formMan_.Update();
			app_.RunUiQueue();
			formMan_.DrawAllForms();
			if (formMan_.IsEmpty()) {
				Application.Quit();
			}
		}

		/// <summary>
		/// ゲームのクラスを名前 (名前空間つき) で探す
		/// </summary>
		private static Type FindGameType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name, false);
				if (t != null) {
					return t;
				}
			}
			throw new TypeLoadException("game class not found: " + name);
		}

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
