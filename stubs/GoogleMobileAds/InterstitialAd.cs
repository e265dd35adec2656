/*
 * Stand-in for Google Mobile Ads (GoogleMobileAds.Api.InterstitialAd): a full-screen ad for one ad
 * unit. LoadAd answers after a moment with OnAdLoaded (or OnAdFailedToLoad when Outcome says no ad
 * is to be had); Show opens a loaded ad (OnAdOpening), keeps it on screen for a moment of real time
 * and then closes it (OnAdClosed). Every request is logged.
 */
using System;
using StandIns.Ads;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        /// <summary>What happens to the next loads and shows; Watched unless a host or a test says otherwise.</summary>
        public static AdOutcome Outcome { get; set; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private readonly string _adUnitId;
        private bool _loaded;

        static InterstitialAd()
        {
            Engine.Resets += () => Outcome = AdOutcome.Watched;
        }

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
            Debug.Log("[GoogleMobileAds] InterstitialAd " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[GoogleMobileAds] InterstitialAd.LoadAd " + _adUnitId);
            AdMoments.Load(() => Outcome == AdOutcome.FailedToLoad, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }), () =>
            {
                _loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            Debug.Log("[GoogleMobileAds] InterstitialAd.Show " + _adUnitId + (_loaded ? "" : " (no ad loaded)"));
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            AdMoments.Show(Outcome == AdOutcome.Watched, () => OnAdOpening?.Invoke(this, EventArgs.Empty), () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
