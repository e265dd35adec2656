/*
 * Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement): Initialize starts the SDK for
 * a game id and an ad is ready a moment later; Show plays the ready ad for a moment of real time,
 * then calls the options' resultCallback with the user's outcome (Outcome: Finished unless a host
 * or a test says Skipped or Failed) and readies the next ad. Show without a ready ad answers
 * Failed. Every request is logged.
 */
using StandIns.Ads;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>How the next shown ads end; Finished unless a host or a test says otherwise.</summary>
        public static ShowResult Outcome { get; set; } = ShowResult.Finished;

        private static bool _initialized;
        private static bool _ready;

        static Advertisement()
        {
            Engine.Resets += () =>
            {
                Outcome = ShowResult.Finished;
                _initialized = false;
                _ready = false;
            };
        }

        public static void Initialize(string gameId)
        {
            Debug.Log("[UnityAds] Initialize " + gameId);
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            Engine.AfterRealtime(AdMoments.LoadSeconds, () => _ready = true);
        }

        public static bool IsReady()
        {
            return _ready;
        }

        public static void Show(ShowOptions options)
        {
            bool shown = _ready;
            Debug.Log("[UnityAds] Show" + (shown ? "" : " (no ad ready)"));
            _ready = false;
            ShowResult result = shown ? Outcome : ShowResult.Failed;
            float onScreen = result == ShowResult.Finished ? AdMoments.PlaySeconds : result == ShowResult.Skipped ? AdMoments.CloseSeconds : 0f;
            Engine.AfterRealtime(onScreen, () =>
            {
                Debug.Log("[UnityAds] Show ended: " + result);
                if (shown)
                {
                    Engine.AfterRealtime(AdMoments.LoadSeconds, () => _ready = true);
                }
                options.resultCallback?.Invoke(result);
            });
        }
    }
}
