/*
 * Stand-in for Google Mobile Ads (GoogleMobileAds.Api.AdRequest): the request that a load sends,
 * made by its Builder; the game builds it with no targeting.
 */
namespace GoogleMobileAds.Api
{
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
