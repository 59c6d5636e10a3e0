namespace MobileGameFramework.Ads
{
	public interface IUnskippableVideoAdHandler
	{
		void Init(string adID);
		/// <summary>
		/// ShowAd reports a bool to its callback, unlike the interstitial.
		/// </summary>
		void ShowAd(System.Action<bool> callback);
		bool IsReady();
	}
}
