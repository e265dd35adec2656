/*
 * Wraps an Audience Network interstitial behind IAd in the same way as the Admob class. Initialize
 * creates and registers the ad, assigns lambdas that update a loaded flag and an AdResult, then
 * starts a load. Show clears the flag, and closing reports Skipped and loads the next ad.
 */
using UnityEngine;
using AudienceNetwork;

namespace NordeTia
{
    public class InterstitialFacebook : IAd
    {
        InterstitialAd mAd;
        AdResult mAdResult;

        bool mIsLoaded;

        // Reklam ağını hazırlar...
        public void Initialize(string UnitID, string AppId = null, GameObject Canvas = null)
        {
            mAd = new InterstitialAd(UnitID);
            // Register receives the Canvas GameObject passed to Initialize, which defaults to
            // null.
            mAd.Register(Canvas);

            // Reklam yüklendiğinde çağrılır ...
            mAd.InterstitialAdDidLoad = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Facebook : Ad Loaded...");
                mIsLoaded = true;
                mAdResult = AdResult.Loaded;
            };

            // Reklam yüklenemediğinde çağrılır ...
            mAd.InterstitialAdDidFailWithError = (string Error) => {
                Debug.Log("#MC_Stunt# : [ERROR] => AdService/Interstitial/Facebook : Ad Failed to Load! " + Error);
                mAdResult = AdResult.FailedToLoad;
            };

            // Reklam gösterimi kaydedildiğinde çağrılır ...
            mAd.InterstitialAdWillLogImpression = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Facebook : Ad Logged Impression...");
                // An impression counts as Rewarded; a click then changes it to LeavingApp and a
                // close to Skipped, so the last event decides what GetResult returns.
                mAdResult = AdResult.Rewarded;
            };

            // Reklama tıklandığında çağrılır ...
            mAd.InterstitialAdDidClick = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Facebook : Ad Clicked...");
                mAdResult = AdResult.LeavingApp;
            };

            // Reklam kapatıldığında çağrılır ...
            mAd.InterstitialAdDidClose = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Facebook : Ad Closed...");
                mAdResult = AdResult.Skipped;
                LoadAd();
            };

            // Runs only after every callback is assigned, so the outcome of this load has handlers
            // waiting for it.
            LoadAd();
        }

        // Reklamın varlığını döndürür ...
        public bool IsLoaded()
        {
            return mIsLoaded;
        }

        // Reklamı ağdan çeker ...
        public void LoadAd()
        {
            mAd.LoadAd();
        }

        // Ağ üzerinden çekilen reklamı gösterir ...
        public void Show()
        {
            mAd.Show();
            // Cleared so AdService skips this network until InterstitialAdDidLoad fires again.
            mIsLoaded = false;
            mAdResult = AdResult.Initializing;
        }

        // Eventlerden alınan reklam sonuçlarını döndürür ...
        public AdResult GetResult()
        {
            return mAdResult;
        }
    }
}
