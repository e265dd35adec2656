/*
 * Stand-in for Facebook's Audience Network (AudienceNetwork.RewardedVideoAd): the members that
 * NordeTia/RewardedFacebook names. The game never builds that network (AdService builds AdMob and
 * Unity), so nothing loads or shows. The callbacks are plain Action / Action<string>: the SDK's own
 * callback delegates (src/AudienceNetwork) belong to the game's assembly.
 */
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardedVideoAd
    {
        public Action RewardedVideoAdDidLoad { get; set; }
        public Action<string> RewardedVideoAdDidFailWithError { get; set; }
        public Action RewardedVideoAdWillLogImpression { get; set; }
        public Action RewardedVideoAdDidSucceed { get; set; }
        public Action RewardedVideoAdComplete { get; set; }
        public Action RewardedVideoAdDidClose { get; set; }
        public Action RewardedVideoAdDidClick { get; set; }

        public RewardedVideoAd(string placementId)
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
