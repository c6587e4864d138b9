/*
 * Wraps one interstitial client, which the constructor creates and registers under the ad unit id.
 * Loading, the loaded check, showing and destruction are forwarded to it unchanged.
 */
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A full screen ad; each call goes on to its platform client.
    /// </summary>
    public class InterstitialAd
    {
        private IInterstitialClient client;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            client = new AdNetworkStandIn();
            client.CreateInterstitialAd(adUnitId);
            // The client's close event is raised again with this wrapper as sender, so handlers
            // get the InterstitialAd rather than the client; with no subscriber, the
            // null-conditional call does nothing.
            client.OnAdClosed += (sender, args) => OnAdClosed?.Invoke(this, args);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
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
