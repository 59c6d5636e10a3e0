/*
 * One sellable product: its game-wide id, its identifier in each of three stores, and whether it
 * can be bought repeatedly.
 */
using System;

namespace MobileGameFramework.Purchase
{
	[Serializable]
	public class ProductConfiguration
	{
	    public string id;
	    public string AppleAppStoreID;
	    public string GooglePlayID;
	    public string AmazonStoreID;

	    public ProductType productType;

	    public enum ProductType
	    {
	        Consumable,
	        NonConsumable
	    }
	}
}
