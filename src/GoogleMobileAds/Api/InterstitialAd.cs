using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A full screen ad; each call goes on to its platform client.
    /// </summary>
    public class InterstitialAd
    {
        private IInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new AdNetworkStandIn();
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public void Show()
        {
            client.ShowInterstitial();
        }

        public void Destroy()
        {
            client.DestroyInterstitial();
        }
    }
}
