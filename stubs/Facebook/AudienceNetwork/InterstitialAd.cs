/*
 * Stand-in for Facebook's Audience Network (AudienceNetwork.InterstitialAd): the members that
 * NordeTia/InterstitialFacebook names. The game never builds that network (AdService builds AdMob
 * and Unity), so nothing loads or shows. The callbacks are plain Action / Action<string>: the SDK's
 * own callback delegates (src/AudienceNetwork) belong to the game's assembly.
 */
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public Action InterstitialAdDidLoad { get; set; }
        public Action<string> InterstitialAdDidFailWithError { get; set; }
        public Action InterstitialAdWillLogImpression { get; set; }
        public Action InterstitialAdDidClick { get; set; }
        public Action InterstitialAdDidClose { get; set; }

        public InterstitialAd(string placementId)
        {
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
        }

        public void Show()
        {
        }
    }
}
