using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event data of a loaded native custom template ad.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
