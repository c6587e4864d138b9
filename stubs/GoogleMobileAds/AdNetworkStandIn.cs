// Stand-in for the ad network's platform side, which is not rebuilt: it keeps each ad's state and
// prints every change on the console, so that a run shows what the ads do. No ad is fetched.
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

namespace GoogleMobileAds.Common
{
    internal class AdNetworkStandIn : IBannerClient, IInterstitialClient
    {
#pragma warning disable 67 // the network's events; the game subscribes to OnAdClosed alone
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67

        private string kind;
        private string adUnitId;
        private bool loaded;
        private bool destroyed;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Create("banner", adUnitId, adSize.Width + "x" + adSize.Height + " at " + position);
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y)
        {
            Create("banner", adUnitId, adSize.Width + "x" + adSize.Height + " at " + x + ", " + y);
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            Create("interstitial", adUnitId, "");
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !destroyed;
            Say(loaded ? "loaded" : "destroyed, not loaded");
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public void ShowBannerView()
        {
            Say("shown");
        }

        public void HideBannerView()
        {
            Say("hidden");
        }

        public void DestroyBannerView()
        {
            Destroy();
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        /// <summary>
        /// An interstitial shows once, and only when loaded and not destroyed. It covers the game
        /// until the player clicks its close button, named after it, across scene loads.
        /// </summary>
        public void ShowInterstitial()
        {
            Say(IsLoaded() ? "shown" : "not loaded, not shown");
            if (IsLoaded())
            {
                GameObject screen = new GameObject(kind);
                GameObject.DontDestroyOnLoad(screen);
                screen.AddComponent<Button>().onClick = () =>
                {
                    GameObject.Destroy(screen);
                    Say("closed");
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                };
            }
            loaded = false;
        }

        public void DestroyInterstitial()
        {
            Destroy();
        }

        private void Create(string kind, string adUnitId, string placement)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
            Say(("created " + placement).Trim());
        }

        private void Destroy()
        {
            destroyed = true;
            loaded = false;
            Say("destroyed");
        }

        private void Say(string change)
        {
            Console.WriteLine(kind + " " + adUnitId + " " + change);
        }
    }
}
