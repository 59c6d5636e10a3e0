/*
 * Inspector data for purchasing: the Google Play public key and the product list.
 */
using UnityEngine;

namespace MobileGameFramework.Purchase
{
	public class PurchaseConfiguration : MonoBehaviour
	{
		public string googlePlayPublicKey;
		public ProductConfiguration[] productConfigurations;
	}
}
