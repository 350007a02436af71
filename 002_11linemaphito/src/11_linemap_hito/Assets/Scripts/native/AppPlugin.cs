/*
 * Static bridge to two Java classes through Unity's AndroidJavaClass. Billing calls go through
 * AsyncThread.CallStatic and decode a string reply; a null reply yields an empty inventory, a null
 * purchase or false. Finish, the purchase log and the mailer are sent through the current app's
 * RunOnUiThread, while Init calls Java directly.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.native.util;
using system.billing.util;

namespace native {
	public static class AppPlugin {
		
		private	static AndroidJavaClass Config		= new AndroidJavaClass("plugin.Config");
		private	static AndroidJavaClass Utility		= new AndroidJavaClass("plugin.Utility");
		
		
		public static void Init(int language, bool log, string licenseKey) {
			Config.CallStatic("init", language, log, licenseKey);
		}
		public static void Finish() {
			IApplication.GetCurrentApp().RunOnUiThread(delegate {
				Config.CallStatic("finish");
			}, true);
		}
		
		
		/// <summary>
		/// SKU lists are joined by StringUtil.GetString. The reply splits into rows of five fields:
		/// SKU, item type, purchase data, signature and SKU details, any of which may be null.
		/// </summary>
		public static Inventory QueryInventory(bool querySkuDetails, List<string> moreItemSkus, List<string> moreSubsSkus = null) {
			string moreItemSkusStr = null;
			string moreSubsSkusStr = null;
			if(moreItemSkus != null) moreItemSkusStr = StringUtil.GetString(moreItemSkus.ToArray());
			if(moreSubsSkus != null) moreSubsSkusStr = StringUtil.GetString(moreSubsSkus.ToArray());
			
			string str = AsyncThread.CallStatic(Utility, "queryInventoryAsync", querySkuDetails, moreItemSkusStr, moreSubsSkusStr);
			if(str == null) {
				return new Inventory();
			}
			Inventory inv = new Inventory();
			string[][] array = StringUtil.GetStrArray2(str);
			for(int i = 0; i < array.Length; ++ i) {
				string itemSku = array[i][0];
				string itemType = array[i][1];
				string purchaseData = array[i][2];
				string purchaseSignature = array[i][3];
				string skuDetails = array[i][4];
				// A row adds a purchase, SKU details, both or neither, depending on which fields
				// are present.
				if(purchaseData != null) inv.AddPurchase(new Purchase(itemType, purchaseData, purchaseSignature));
				if(skuDetails != null) inv.AddSkuDetails(new SkuDetails(skuDetails));
			}
			return inv;
		}
		public static Purchase LaunchPurchaseFlow(string productId) {
			string str = AsyncThread.CallStatic(Utility, "launchPurchaseFlowAsync", productId);
			if(str == null) return null;
			// The reply holds three tab-separated fields in Purchase constructor order: item type,
			// purchase data and signature.
			string[] array = str.Split('\t');
			return new Purchase(array[0], array[1], array[2]);
		}
		public static bool ConsumeItem(Purchase purchase) {
			string str = AsyncThread.CallStatic(Utility, "consumeItemAsync", purchase.GetItemType(), purchase.GetOriginalJson(), purchase.GetSignature());
			if(str == null) return false;
			// Only the exact reply "1" counts as consumed.
			return str == "1";
		}
		public static int ShowPurchaseLog(string title, int num, string text, bool log) {
			return (int)IApplication.GetCurrentApp().RunOnUiThread(delegate {
				return Utility.CallStatic<int>("showPurchaseLog", title, num, text, log);
			}, true);
		}
		public static void LaunchMailer(string subject, string text) {
			IApplication.GetCurrentApp().RunOnUiThread(delegate {
				Utility.CallStatic("launchMailer", subject, text);
			}, true);
		}
	}
}
