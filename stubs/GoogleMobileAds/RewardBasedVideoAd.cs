/*
 * Stand-in for Google Mobile Ads (GoogleMobileAds.Api.RewardBasedVideoAd): the one rewarded video
 * of the app. LoadAd answers after a moment with OnAdLoaded (or OnAdFailedToLoad when Outcome says
 * no ad is to be had). Show plays a loaded video: OnAdOpening and OnAdStarted at once; when it is
 * watched to the end, OnAdRewarded after a moment of real time and OnAdClosed when the user then
 * closes it; when the user closes it early (Outcome Closed), only OnAdClosed. Every request is
 * logged.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        // Real seconds an ad loads, a video plays, and the user takes to close or skip.
        private const float LoadSeconds = 1f;
        private const float PlaySeconds = 3f;
        private const float CloseSeconds = 0.5f;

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
            Engine.AfterRealtime(LoadSeconds, () =>
            {
                if (Outcome == AdOutcome.FailedToLoad)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                    return;
                }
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
            Engine.AfterRealtime(0f, () =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
            });
            if (Outcome == AdOutcome.Watched)
            {
                Engine.AfterRealtime(PlaySeconds, () => OnAdRewarded?.Invoke(this, new Reward()));
                Engine.AfterRealtime(PlaySeconds + CloseSeconds, () => OnAdClosed?.Invoke(this, EventArgs.Empty));
            }
            else
            {
                Engine.AfterRealtime(CloseSeconds, () => OnAdClosed?.Invoke(this, EventArgs.Empty));
            }
        }
    }
}
