using System;

namespace MobileGameFramework.Purchase
{
	public interface IPurchaseHandlerAppleExtension
	{
		/// <summary>
		/// Products come back through the callback, and a failure comes back as a message.
		/// </summary>
		void RestorePurchase(Action<PurchaseProduct[]> callback, Action<string> failureCallback);
	}
}
