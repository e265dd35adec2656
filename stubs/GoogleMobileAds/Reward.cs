/*
 * Stand-in for Google Mobile Ads (GoogleMobileAds.Api.Reward): what OnAdRewarded hands over when
 * the user has watched a rewarded video to the end; the game reads nothing from it.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }
}
