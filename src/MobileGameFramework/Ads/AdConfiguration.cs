/*
 * Scene component holding per-platform ad IDs for the interstitial and unskippable video ads,
 * which AdManager reads in Init.
 */
using UnityEngine;

namespace MobileGameFramework.Ads
{
	[System.Serializable]
	public class AdConfigurationData
	{
		public string iOSID;
		public string androidID;
		public string kindleFireID;
	}

	public class AdConfiguration : MonoBehaviour
	{
		public AdConfigurationData intersitialAd;
		public AdConfigurationData unskippableVideoAd;

		[Header("Don't change this:")]
		public GameObject scriptUpdater;
	}
}
