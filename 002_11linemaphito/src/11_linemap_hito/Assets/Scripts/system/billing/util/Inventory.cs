using System.Collections.Generic;

namespace system.billing.util {
	/// <summary>
	/// 所持している購入と商品情報 (SKU ごと)
	/// </summary>
	public class Inventory {
		private Dictionary<string, SkuDetails> skuMap_ = new Dictionary<string, SkuDetails>();
		private Dictionary<string, Purchase> purchaseMap_ = new Dictionary<string, Purchase>();
		
		public void AddPurchase(Purchase p) {
			purchaseMap_[p.GetSku()] = p;
		}
		public void AddSkuDetails(SkuDetails d) {
			skuMap_[d.GetSku()] = d;
		}
	}
}
