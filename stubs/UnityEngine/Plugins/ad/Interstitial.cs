// Stand-in for the Android plugin class bririlin.android.plugin.ad.Interstitial (an AdMob interstitial ad): its state
// goes Load (0), then Loaded (1) LoadMillis after it was started (or Close (3) if it has no ad unit id: the load fails),
// Show (2) once shown, and Close (3) when the user closes it, ShowMillis later.
using System;

namespace UnityEngine.AndroidPlugins
{
	[JavaClass("bririlin.android.plugin.ad.Interstitial")]
	public class Interstitial
	{
		public const int LOAD = 0;
		public const int LOADED = 1;
		public const int SHOW = 2;
		public const int CLOSE = 3;

		/// <summary>How long an ad takes to load, and how long the user looks at it before closing it, in milliseconds.</summary>
		public const int LoadMillis = 200;
		public const int ShowMillis = 300;

		/// <summary>How many interstitial ads were shown.</summary>
		public static int ShownCount;

		private readonly string adUnitId_;
		private readonly long started_;
		private long shown_ = -1;

		private Interstitial(string adUnitId)
		{
			adUnitId_ = adUnitId;
			started_ = Environment.TickCount64;
		}

		public static Interstitial startInterstitialAd(string adUnitId)
		{
			return new Interstitial(adUnitId);
		}

		public int getState()
		{
			long now = Environment.TickCount64;
			if (shown_ >= 0) {
				return now - shown_ < ShowMillis ? SHOW : CLOSE;
			}
			if (now - started_ < LoadMillis) {
				return LOAD;
			}
			return string.IsNullOrEmpty(adUnitId_) ? CLOSE : LOADED;
		}

		public void show()
		{
			if (getState() == LOADED) {
				shown_ = Environment.TickCount64;
				ShownCount++;
			}
		}
	}
}
