/*
 * Decides when to show interstitial and rewarded video ads, and tracks when a shown ad closes.
 * Init builds an AdMob interstitial adapter and a Unity Ads rewarded adapter from the zone ids and
 * durations set beforehand, passes itself to each, and takes the context view's ContextView as the
 * coroutine host. ShowInterstitial and ShowRewardBasedVideo first require a reachable network,
 * then apply the requested show type. WaitForCallbacks polls until Close is called, then reloads
 * the interstitial and dispatches AdClosed.
 */
using Assets.Scripts.Service.Ad.Enums;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.NetConnection;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System;
using System.Collections;
using UnityEngine;
using NordeTia;

namespace Assets.Scripts.Service.Ad
{
    public class AdService : IAdService, IAdServiceInternal
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
        public IEventDispatcher Dispatcher
        {
            get
            {
                return dispatcher;
            }
        }

        [Inject]
        public INetConnectionService netConnectionService { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        /// <summary>
        /// Used only to pass the current level index to the application logger.
        /// </summary>
        [Inject]
        public Model.ILevelModel levelModel { get; set; }

        private bool _debugMode = false;
        public bool DebugMode { get { return _debugMode ; } }

        /// <summary>
        /// Number of Counter-type requests before an ad is shown; each is compared with that
        /// adapter's own Count.
        /// </summary>
        public int InterstitialCount { get; set; }
        public int RewardedCount { get; set; }

        /// <summary>
        /// Read only in Init, where it is handed to the adapter, so it must be set before Init
        /// runs.
        /// </summary>
        public int InterstitialDuration { get; set; }
        public int RewardedDuration { get; set; }

        public string RewardedZoneId { get; set; }
        public string InterstitialZoneId { get; set; }
        public AdRewardType RequestType { get; set; }
        public AdRewardType RewardType { get; set; }

        /// <summary>
        /// Set by Close and polled every frame by OnCheckIsClosed.
        /// </summary>
        private bool _closed;
        private IAdAdapter _interstitial;
        private IAdAdapter _rewarded;

        public IAdAdapter Interstitial { get { return _interstitial; } }
        public IAdAdapter Rewarded { get { return _rewarded; } }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC, truncated to int.
        /// </summary>
        public int GetTime()
        {
            DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (int)(DateTime.UtcNow - d).TotalSeconds;
        }

        /// <summary>
        /// ZoneId and duration are copied into the adapters here, so later changes to these
        /// properties do not reach the adapters.
        /// </summary>
        public void Init()
        {
            _debugMode = false;

            if (_debugMode)
            {
                Debug.LogWarning("Initializing Ad Service...");
            }

            this._interstitial = new InterstitialAdmob() { ZoneId = this.InterstitialZoneId };
            this._rewarded = new RewardedUnity() { ZoneId = this.RewardedZoneId };

            this._interstitial.Init(this, this.InterstitialDuration);
            this._rewarded.Init(this, this.RewardedDuration);

            // WaitForCallbacks and FlushCallbacks run coroutines on root, so they need Init to
            // have run first.
            root = contextView.GetComponent<ContextView>();

        }

        void OnInternetStatusChanged()
        {
            if (_debugMode)
            {
                Debug.LogWarning("Initializing Ad Adapters...");
            }
        }

        MonoBehaviour root;
        Coroutine _waitForClose;

        public void WaitForCallbacks()
        {
            // Clears any earlier Close so that only a Close after this call ends the wait.
            _closed = false;
            _waitForClose = root.StartCoroutine(OnCheckIsClosed());
        }

        public void FlushCallbacks()
        {
            // Request and reward types return to None, so no reward is pending afterwards.
            this.RequestType = AdRewardType.None;
            this.RewardType = AdRewardType.None;
            root.StopCoroutine(_waitForClose);
        }

        IEnumerator OnCheckIsClosed()
        {
            while (!_closed)
                yield return null;

            // Reset before dispatching, so a handler that starts a new wait is not ended at once
            // by this Close.
            _closed = false;
            // The interstitial is reloaded after any ad closes, rewarded ones included.
            _interstitial.Load();
            Dispatcher.Dispatch(AdEvent.AdClosed);
        }

        public void Close() { _closed = true; }

        /// <summary>
        /// True only with a reachable network and a created, loaded adapter.
        /// </summary>
        public bool IsInterstitialAdAvailable()
        {
            if (netConnectionService.Status != NetConnectionStatus.Reachable)
            {
                return false;
            }

            if (_interstitial == null || !_interstitial.IsLoaded)
            {
                return false;
            }

            return true;
        }

        public bool IsRewardedAdAvailable()
        {
            if (netConnectionService.Status != NetConnectionStatus.Reachable)
            {
                return false;
            }

            if (_rewarded == null || !_rewarded.IsLoaded)
            {
                return false;
            }

            return true;
        }

        public bool ShowRewardBasedVideo(AdShowType type)
        {
            if (netConnectionService.Status != NetConnectionStatus.Reachable)
            {
                if (_debugMode)
                {
                    Debug.LogWarning("No connections are available.");
                }
                return false;
            }

            switch (type)
            {
                case AdShowType.Now:
                    // Shows at once, with no timer or counter check; this path passes false to
                    // Show, unlike the others.
                    return _rewarded.Show(false);

                case AdShowType.Timer:
                    if (_rewarded.IsTimeUp)
                    {
                        return _rewarded.Show(true);
                    }
                    else
                    {
                        return false;
                    }

                case AdShowType.Counter:
                    // With RewardedCount 3, the first two calls return false and the third shows
                    // the ad. Count is not reset in this method.
                    _rewarded.Count++;

                    if (_rewarded.Count >= RewardedCount)
                    {
                        _rewarded.Show(true);
                        // Returns true whatever Show reports.
                        return true;
                    }
                    else { return false; }
            }
            return false;
        }

        public bool ShowInterstitial(AdShowType type)
        {
            if (netConnectionService.Status != NetConnectionStatus.Reachable)
            {
                if (_debugMode)
                {
                    Debug.LogWarning("No connections are available.");
                }
                return false;
            }

            switch (type)
            {
                case AdShowType.Now:
                    {
                        // The end-game view is logged before Show, whether or not the ad appears.
                        applicationLogger.EndGameInterstitialSeen(levelModel.CurrentLevelIndex);
                        return _interstitial.Show(true);
                    }
                case AdShowType.Fail:
                    {
                        // The fail view is logged only when the adapter's timer has run out.
                        if (_interstitial.IsTimeUp)
                        {
                            applicationLogger.FailGameInterstitialSeen(levelModel.CurrentLevelIndex);
                            _interstitial.Show(true);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    }

                case AdShowType.Timer:
                    {
                        // Logged before the IsTimeUp check, so it is logged even when this call
                        // returns false.
                        applicationLogger.PauseGameInterstitialSeen(levelModel.CurrentLevelIndex);
                        Debug.LogWarning("Ad service timer.");
                        if (_interstitial.IsTimeUp)
                        {
                            _interstitial.Show(true);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    }
                case AdShowType.Counter:
                    _interstitial.Count++;
                    if (_interstitial.Count >= InterstitialCount)
                    {
                        _interstitial.Show(true);
                        return true;
                    }
                    return false;
            }

            // Reached only after the Fail or Timer paths called Show; Show's result is ignored.
            return true;
        }
    }
}
