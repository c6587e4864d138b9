/*
 * Wraps one banner client, which the constructor creates and asks to build the banner at once.
 * LoadAd, Show and Hide each only forward to that client, in whatever order the caller uses them.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A banner; each call goes on to its platform client.
    /// </summary>
    public class BannerView
    {
        private IBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new AdNetworkStandIn();
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public void Show()
        {
            client.ShowBannerView();
        }

        public void Hide()
        {
            client.HideBannerView();
        }
    }
}
