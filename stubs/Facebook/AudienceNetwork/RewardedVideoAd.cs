/*
 * Stand-in for Facebook's Audience Network (AudienceNetwork.RewardedVideoAd): a rewarded video for
 * one placement. LoadAd answers a moment later through RewardedVideoAdDidLoad (or
 * RewardedVideoAdDidFailWithError when Outcome says no ad is to be had). Show plays a loaded video:
 * the impression and its success at once; when it is watched to the end, RewardedVideoAdComplete
 * after a moment of real time and RewardedVideoAdDidClose when the user then closes it; when the
 * user closes it early (Outcome Closed), only RewardedVideoAdDidClose. Every request is logged. The
 * callbacks are plain Action / Action<string>: the SDK's own callback delegates
 * (src/AudienceNetwork) belong to the game's assembly, which no stand-in can name.
 */
using System;
using StandIns.Ads;
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardedVideoAd
    {
        /// <summary>What happens to the next loads and shows; Watched unless a host or a test says otherwise.</summary>
        public static AdOutcome Outcome { get; set; }

        public Action RewardedVideoAdDidLoad { get; set; }
        public Action<string> RewardedVideoAdDidFailWithError { get; set; }
        public Action RewardedVideoAdWillLogImpression { get; set; }
        public Action RewardedVideoAdDidSucceed { get; set; }
        public Action RewardedVideoAdComplete { get; set; }
        public Action RewardedVideoAdDidClose { get; set; }
        public Action RewardedVideoAdDidClick { get; set; }

        private readonly string _placementId;
        private bool _loaded;

        static RewardedVideoAd()
        {
            Engine.Resets += () => Outcome = AdOutcome.Watched;
        }

        public RewardedVideoAd(string placementId)
        {
            _placementId = placementId;
            Debug.Log("[AudienceNetwork] RewardedVideoAd " + placementId);
        }

        public void Register(GameObject gameObject)
        {
            Debug.Log("[AudienceNetwork] RewardedVideoAd.Register " + (gameObject == null ? "" : gameObject.name));
        }

        public void LoadAd()
        {
            Debug.Log("[AudienceNetwork] RewardedVideoAd.LoadAd " + _placementId);
            AdMoments.Load(() => Outcome == AdOutcome.FailedToLoad, () => RewardedVideoAdDidFailWithError?.Invoke("No fill"), () =>
            {
                _loaded = true;
                RewardedVideoAdDidLoad?.Invoke();
            });
        }

        public void Show()
        {
            Debug.Log("[AudienceNetwork] RewardedVideoAd.Show " + _placementId + (_loaded ? "" : " (no ad loaded)"));
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            AdMoments.Show(Outcome == AdOutcome.Watched, () =>
            {
                RewardedVideoAdWillLogImpression?.Invoke();
                RewardedVideoAdDidSucceed?.Invoke();
            }, () => RewardedVideoAdDidClose?.Invoke(), () => RewardedVideoAdComplete?.Invoke());
        }
    }
}
