/*
 * Stand-in for Google Mobile Ads (GoogleMobileAds.Api.RewardBasedVideoAd): the one rewarded video
 * of the app. LoadAd answers after a moment with OnAdLoaded (or OnAdFailedToLoad when Outcome says
 * no ad is to be had). Show plays a loaded video: OnAdOpening and OnAdStarted at once; when it is
 * watched to the end, OnAdRewarded after a moment of real time and OnAdClosed when the user then
 * closes it; when the user closes it early (Outcome Closed), only OnAdClosed. Every request is
 * logged.
 */
using System;
using StandIns.Ads;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        /// <summary>What happens to the next loads and shows; Watched unless a host or a test says otherwise.</summary>
        public static AdOutcome Outcome { get; set; }

        private static RewardBasedVideoAd _instance;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardBasedVideoAd();
                }
                return _instance;
            }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private bool _loaded;

        static RewardBasedVideoAd()
        {
            Engine.Resets += () =>
            {
                Outcome = AdOutcome.Watched;
                _instance = null;
            };
        }

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Debug.Log("[GoogleMobileAds] RewardBasedVideoAd.LoadAd " + adUnitId);
            AdMoments.Load(() => Outcome == AdOutcome.FailedToLoad, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }), () =>
            {
                _loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            Debug.Log("[GoogleMobileAds] RewardBasedVideoAd.Show" + (_loaded ? "" : " (no ad loaded)"));
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            AdMoments.Show(Outcome == AdOutcome.Watched, () =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
            }, () => OnAdClosed?.Invoke(this, EventArgs.Empty), () => OnAdRewarded?.Invoke(this, new Reward()));
        }
    }
}
