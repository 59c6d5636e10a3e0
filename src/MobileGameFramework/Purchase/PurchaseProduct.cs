/*
 * Plain data holder for one store product; its price is kept as text, not as a number.
 */
namespace MobileGameFramework.Purchase {
	/**
	 * This is a PurchaseProduct.
	 */
	public class PurchaseProduct {
		public string id;
		public string title;
		public string description;
		public string currency;
		public string price;
		public ProductConfiguration.ProductType productType;
		public bool isPurchased;
	}
}
