/*
 * Stand-in for Facebook's Audience Network (AudienceNetwork.InterstitialAd): a full-screen ad for
 * one placement. LoadAd answers a moment later through InterstitialAdDidLoad (or
 * InterstitialAdDidFailWithError when Outcome says no ad is to be had); Show logs the impression of
 * a loaded ad, keeps it on screen for a moment of real time and closes it (InterstitialAdDidClose).
 * Every request is logged. The callbacks are plain Action / Action<string>: the SDK's own callback
 * delegates (src/AudienceNetwork) belong to the game's assembly, which no stand-in can name.
 */
using System;
using StandIns.Ads;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        /// <summary>What happens to the next loads and shows; Watched unless a host or a test says otherwise.</summary>
        public static AdOutcome Outcome { get; set; }

        public Action InterstitialAdDidLoad { get; set; }
        public Action<string> InterstitialAdDidFailWithError { get; set; }
        public Action InterstitialAdWillLogImpression { get; set; }
        public Action InterstitialAdDidClick { get; set; }
        public Action InterstitialAdDidClose { get; set; }

        private readonly string _placementId;
        private bool _loaded;

        static InterstitialAd()
        {
            Engine.Resets += () => Outcome = AdOutcome.Watched;
        }

        public InterstitialAd(string placementId)
        {
            _placementId = placementId;
            Debug.Log("[AudienceNetwork] InterstitialAd " + placementId);
        }

        public void Register(GameObject gameObject)
        {
            Debug.Log("[AudienceNetwork] InterstitialAd.Register " + (gameObject == null ? "" : gameObject.name));
        }

        public void LoadAd()
        {
            Debug.Log("[AudienceNetwork] InterstitialAd.LoadAd " + _placementId);
            AdMoments.Load(() => Outcome == AdOutcome.FailedToLoad, () => InterstitialAdDidFailWithError?.Invoke("No fill"), () =>
            {
                _loaded = true;
                InterstitialAdDidLoad?.Invoke();
            });
        }

        public void Show()
        {
            Debug.Log("[AudienceNetwork] InterstitialAd.Show " + _placementId + (_loaded ? "" : " (no ad loaded)"));
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            AdMoments.Show(Outcome == AdOutcome.Watched, () => InterstitialAdWillLogImpression?.Invoke(), () => InterstitialAdDidClose?.Invoke());
        }
    }
}
