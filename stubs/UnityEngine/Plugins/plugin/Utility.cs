// Stand-in for the Android plugin class plugin.Utility (Google Play in-app billing, the purchase log dialog, the mailer).
// Billing answers unpaid: the inventory holds only purchases made through the purchase flow, and the flow ends
// cancelled (null) unless a test's own SetPurchase has paid for that product. Once plugin.Config.init has set up the
// helper, queryInventoryAsync answers one row per owned purchase or asked sku: sku, type, purchase json, signature,
// details json (tab-separated, an empty cell for none; rows separated by newlines). The purchase log dialogs are
// counted; the mails are kept as they are handed over.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace UnityEngine.AndroidPlugins
{
	[JavaClass("plugin.Utility")]
	public class Utility
	{
		private static readonly object lock_ = new object();
		private static readonly Dictionary<string, string[]> paid_ = new Dictionary<string, string[]>();
		private static readonly Dictionary<string, string[]> owned_ = new Dictionary<string, string[]>();
		private static int purchaseLogs_;
		private static readonly List<string[]> mails_ = new List<string[]>();

		/// <summary>A test pays for a product: the next purchase flow of the json's productId ends with this purchase.</summary>
		public static void SetPurchase(string itemType, string json, string signature)
		{
			lock (lock_) {
				paid_[ProductId(json)] = new string[] { itemType, json, signature };
			}
		}

		public static string queryInventoryAsync(bool querySkuDetails, string moreItemSkus, string moreSubsSkus)
		{
			lock (lock_) {
				if (!Config.IsInitialized()) {
					return null;
				}
				List<string> rows = new List<string>();
				List<string> skus = new List<string>(owned_.Keys);
				foreach (string[] s in new string[][] { Skus(moreItemSkus), Skus(moreSubsSkus) }) {
					foreach (string sku in s) {
						if (!skus.Contains(sku)) {
							skus.Add(sku);
						}
					}
				}
				foreach (string sku in skus) {
					string[] p;
					owned_.TryGetValue(sku, out p);
					string type = p != null ? p[0] : (Contains(Skus(moreSubsSkus), sku) ? "subs" : "inapp");
					string details = querySkuDetails ? "{\"productId\":\"" + sku + "\",\"type\":\"" + type + "\"}" : "";
					rows.Add(sku + "\t" + type + "\t" + (p != null ? p[1] : "") + "\t" + (p != null ? p[2] : "") + "\t" + details);
				}
				return string.Join("\n", rows);
			}
		}

		public static string launchPurchaseFlowAsync(string productId)
		{
			lock (lock_) {
				string[] p;
				if (!Config.IsInitialized() || !paid_.TryGetValue(productId, out p)) {
					return null;
				}
				paid_.Remove(productId);
				owned_[productId] = p;
				return p[0] + "\t" + p[1] + "\t" + p[2];
			}
		}

		public static string consumeItemAsync(string itemType, string json, string signature)
		{
			lock (lock_) {
				string sku = ProductId(json);
				string[] p;
				if (!Config.IsInitialized() || !owned_.TryGetValue(sku, out p) || p[1] != json) {
					return "0";
				}
				owned_.Remove(sku);
				return "1";
			}
		}

		/// <summary>Shows the purchase log dialog; answers its number among the dialogs shown.</summary>
		public static int showPurchaseLog(string title, int num, string text, bool log)
		{
			lock (lock_) {
				return purchaseLogs_++;
			}
		}

		public static void launchMailer(string subject, string text)
		{
			lock (lock_) {
				mails_.Add(new string[] { subject, text });
			}
		}

		/// <summary>The mails opened in the mailer so far: subject, text.</summary>
		public static string[][] Mails()
		{
			lock (lock_) {
				return mails_.ToArray();
			}
		}

		private static string ProductId(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return doc.RootElement.GetProperty("productId").GetString();
			}
		}

		private static string[] Skus(string s)
		{
			return string.IsNullOrEmpty(s) ? new string[0] : s.Split('\t');
		}

		private static bool Contains(string[] a, string s)
		{
			return System.Array.IndexOf(a, s) >= 0;
		}
	}
}
