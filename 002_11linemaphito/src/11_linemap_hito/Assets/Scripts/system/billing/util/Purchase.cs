using System.Text.Json;

namespace system.billing.util {
	/// <summary>
	/// 購入情報 (アプリ内課金の注文 1 件)
	/// </summary>
	public class Purchase {
		private string itemType_;
		private string originalJson_;
		private string signature_;
		private string sku_;
		
		public Purchase(string itemType, string jsonPurchaseInfo, string signature) {
			itemType_ = itemType;
			originalJson_ = jsonPurchaseInfo;
			signature_ = signature;
			using(JsonDocument doc = JsonDocument.Parse(jsonPurchaseInfo)) {
				sku_ = doc.RootElement.GetProperty("productId").GetString();
			}
		}
		public string GetItemType() {
			return itemType_;
		}
		public string GetOriginalJson() {
			return originalJson_;
		}
		public string GetSignature() {
			return signature_;
		}
		public string GetSku() {
			return sku_;
		}
	}
}
