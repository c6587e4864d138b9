using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event data of an ad that failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
