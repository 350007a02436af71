using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace bririlin.unity.ui
{
	/// <summary>
	/// アプリケーション (ゲームの MyApp はこれを継承する)
	/// </summary>
	/// <remarks>
	/// UIスレッド = Unity のメッセージ (BririlinBase の Start/Update) を実行するスレッド = このアプリを生成したスレッド。
	/// RunOnUiThread は UIスレッドからなら即実行、それ以外ならキューに積み (wait のときは実行されるまで待つ)、
	/// UIスレッドが毎フレーム RunUiQueue() で実行する。
	/// 比率はパーセント: GetScaleRatio = 画面ピクセル / ゲーム座標 * 100、GetResolutionScaleRatio はその逆。
	/// </remarks>
	public class IApplication
	{
		/// <summary>機種名のプロパティキー</summary>
		public const string PLATFORM = "microedition.platform";

		public delegate object UIMethod();
		public delegate void UIVoidMethod();

		private class UiTask
		{
			public UIMethod method;
			public object result;
			public Exception error;
			public bool done;
		}

		private static IApplication currentApp_;

		private readonly System.Threading.Thread uiThread_;
		private readonly Queue<UiTask> uiQueue_ = new Queue<UiTask>();

		/// <summary>ゲーム画面の幅と高さ (ゲーム座標)</summary>
		protected int width_;
		protected int height_;

		/// <summary>
		/// UIスレッドで生成する
		/// </summary>
		/// <param name="width">ゲーム画面の幅</param>
		/// <param name="height">ゲーム画面の高さ</param>
		public IApplication(int width, int height)
		{
			width_ = width;
			height_ = height;
			uiThread_ = System.Threading.Thread.CurrentThread;
			currentApp_ = this;
		}

		public static IApplication GetCurrentApp()
		{
			return currentApp_;
		}

		/// <summary>
		/// 呼び出し元がUIスレッドか
		/// </summary>
		public bool CheckUiThread()
		{
			return System.Threading.Thread.CurrentThread == uiThread_;
		}

		/// <summary>
		/// UIスレッドで実行する
		/// </summary>
		/// <returns>wait のとき f の戻り値 (f の例外はここで投げ直す)、そうでなければ null</returns>
		public object RunOnUiThread(UIMethod f, bool wait)
		{
			if (CheckUiThread()) {
				return f();
			}
			UiTask task = new UiTask();
			task.method = f;
			lock (uiQueue_) {
				uiQueue_.Enqueue(task);
				if (!wait) {
					return null;
				}
				while (!task.done) {
					Monitor.Wait(uiQueue_);
				}
			}
			if (task.error != null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(task.error).Throw();
			}
			return task.result;
		}

		public void RunOnUiThread(UIVoidMethod f, bool wait)
		{
			RunOnUiThread(delegate() {
				f();
				return null;
			}, wait);
		}

		/// <summary>
		/// キューに積まれた処理を実行する (UIスレッドで毎フレーム呼ぶ)
		/// </summary>
		public void RunUiQueue()
		{
			while (true) {
				UiTask task;
				lock (uiQueue_) {
					if (uiQueue_.Count == 0) {
						return;
					}
					task = uiQueue_.Dequeue();
				}
				try {
					task.result = task.method();
				} catch (Exception e) {
					task.error = e;
					UnityEngine.Debug.LogException(e);
				}
				lock (uiQueue_) {
					task.done = true;
					Monitor.PulseAll(uiQueue_);
				}
			}
		}

		/// <summary>
		/// 画面の拡大率 (パーセント): ゲーム座標1あたりの画面ピクセル
		/// </summary>
		/// <param name="fit">true: 画面全体に収まる率 (幅と高さの小さい方)、false: 幅に合わせた率</param>
		public float GetScaleRatio(bool fit)
		{
			float w = Screen.width * 100f / width_;
			if (!fit) {
				return w;
			}
			return Math.Min(w, Screen.height * 100f / height_);
		}

		/// <summary>
		/// 解像度の比率 (パーセント): 画面1ピクセルあたりのゲーム座標 (幅に合わせた率の逆数)
		/// </summary>
		public float GetResolutionScaleRatio()
		{
			return width_ * 100f / Screen.width;
		}

		public string GetPackageName()
		{
			return Application.identifier;
		}

		/// <summary>
		/// アプリ・システムのプロパティ
		/// </summary>
		public static string GetProperty(string key)
		{
			return java.lang.JSystem.GetProperty(key);
		}
	}
}
