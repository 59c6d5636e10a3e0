using System;

namespace MobileGameFramework.Purchase
{
	public interface IPurchaseHandler
	{
		/// <summary>
		/// Failures reach a string callback, apart from the success callback.
		/// </summary>
		void Init(PurchaseConfiguration purchasingConfiguration, Action<PurchaseProduct[]> successfulCallback, Action<string> failureCallback);
		void BuyProduct(string productID, Action callback, Action<string> failureCallback);
	}
}
