using System.Text.Json;

namespace system.billing.util {
	/// <summary>
	/// 商品情報
	/// </summary>
	public class SkuDetails {
		private string sku_;
		
		public SkuDetails(string jsonSkuDetails) {
			using(JsonDocument doc = JsonDocument.Parse(jsonSkuDetails)) {
				sku_ = doc.RootElement.GetProperty("productId").GetString();
			}
		}
		public string GetSku() {
			return sku_;
		}
	}
}
