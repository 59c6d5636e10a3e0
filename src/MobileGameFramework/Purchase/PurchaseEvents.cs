/*
 * Event arguments that carry the product of a purchase or the text of a failure.
 */
using System;

namespace MobileGameFramework.Purchase
{
	public class PurchaseEvent : EventArgs
	{
		public PurchaseProduct product;
	}

	public class PurchaseFailedEvent : EventArgs
	{
		public string error;
	}
}
