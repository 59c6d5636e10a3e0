namespace MobileGameFramework.Ads
{
	public interface IInterstitialAdHandler
	{
		void Init(string adID);
		/// <summary>
		/// ShowAd's callback takes no argument, unlike the video ad's.
		/// </summary>
		void ShowAd(System.Action callback);
		bool IsReady();
	}
}
