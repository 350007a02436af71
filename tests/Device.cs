// The tests' device: drives the program exactly as the example does (example/Host.cs), on a fresh data folder of its
// own unless one is given, with shorter frames; it looks for texts on the screen. It also reads what an in-app billing
// Inventory holds (the game reads nothing of it, so Inventory has no getters).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using system.billing.util;
using UnityEngine;

namespace Tests
{
	public class Device : Example.Host
	{
		public readonly string DataDir;

		public Device(string dataDir = null, string serverUrl = null, SystemLanguage language = SystemLanguage.Japanese)
			: base(dataDir = dataDir ?? NewDataDir(), serverUrl, language)
		{
			DataDir = dataDir;
			FrameMillis = 10;
		}

		/// <summary>A new, empty data folder (a new device).</summary>
		public static string NewDataDir()
		{
			return Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
		}

		/// <summary>Whether a text containing s is on the screen.</summary>
		public bool Shows(string s)
		{
			return Texts().Exists(t => t.Text.Contains(s));
		}

		/// <summary>Runs frames until a text containing s is on the screen; false if it isn't within maxFrames.</summary>
		public bool WaitFor(string s, int maxFrames = 600)
		{
			for (int i = 0; i < maxFrames && !QuitRequested; i++) {
				if (Shows(s)) {
					return true;
				}
				Frame();
			}
			return Shows(s);
		}

		/// <summary>The purchase of sku an inventory holds; null if none.</summary>
		public static Purchase PurchaseOf(Inventory inv, string sku)
		{
			return Entry<Purchase>(inv, "purchaseMap_", sku);
		}

		/// <summary>The product details of sku an inventory holds; null if none.</summary>
		public static SkuDetails SkuDetailsOf(Inventory inv, string sku)
		{
			return Entry<SkuDetails>(inv, "skuMap_", sku);
		}

		private static T Entry<T>(Inventory inv, string map, string sku) where T : class
		{
			var entries = (Dictionary<string, T>)typeof(Inventory).GetField(map, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inv);
			T entry;
			return entries.TryGetValue(sku, out entry) ? entry : null;
		}
	}
}
