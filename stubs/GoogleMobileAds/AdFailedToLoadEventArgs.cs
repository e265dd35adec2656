/*
 * Stand-in for Google Mobile Ads (GoogleMobileAds.Api.AdFailedToLoadEventArgs): why a load failed.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
