namespace GoogleMobileAds.Api
{
    /// <summary>
    /// What an ad is requested with; made by its Builder.
    /// </summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
