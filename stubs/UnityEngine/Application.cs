// Stand-in for UnityEngine.Application: the app's data folder (the device's data folder, set by the host), its
// identifier and language, the browser (a URL opened is recorded) and quitting (recorded).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
		Unknown = 43,
	}

	public static class Application
	{
		private static readonly object lock_ = new object();
		private static readonly List<string> openedUrls_ = new List<string>();

		/// <summary>The device's data folder (one per device); the host sets it.</summary>
		public static string persistentDataPath { get; set; } = System.IO.Path.Combine(Environment.CurrentDirectory, "data");

		public static string identifier { get; set; } = "com.example.game";

		public static SystemLanguage systemLanguage { get; set; } =
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

		/// <summary>Set once Quit was called.</summary>
		public static bool quitRequested { get; set; }

		public static void OpenURL(string url)
		{
			lock (lock_) {
				openedUrls_.Add(url);
			}
		}

		/// <summary>The URLs opened in the browser so far, oldest first.</summary>
		public static string[] OpenedUrls()
		{
			lock (lock_) {
				return openedUrls_.ToArray();
			}
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}
}
