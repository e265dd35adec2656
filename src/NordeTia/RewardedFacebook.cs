/*
 * Wraps an Audience Network rewarded video behind IAd. Initialize creates the ad and registers it
 * with the given GameObject, assigns callbacks that update a loaded flag and an AdResult, then
 * starts a load. The callbacks map an impression to Opening, success to Started, completion to
 * Rewarded, a click to LeavingApp, and a close before completion to Skipped; a close reloads.
 */
using UnityEngine;
using AudienceNetwork;

namespace NordeTia
{
    public class RewardedFacebook : IAd
    {
        RewardedVideoAd mAd;
        AdResult mAdResult;

        /// <summary>
        /// True from RewardedVideoAdDidLoad until Show; a load error does not reset it.
        /// </summary>
        bool mIsLoaded;

        // Reklam ağını hazırlar...
        public void Initialize(string UnitID, string AppId = null, GameObject Canvas = null)
        {
            mAd = new RewardedVideoAd(UnitID);
            mAd.Register(Canvas);

            // Reklam yüklendiğinde çağrılır ...
            mAd.RewardedVideoAdDidLoad = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Facebook : Ad Loaded...");
                mIsLoaded = true;
                mAdResult = AdResult.Loaded;
            };

            // Reklam yüklenemediğinde çağrılır ...
            mAd.RewardedVideoAdDidFailWithError = (string Error) => {
                Debug.Log("#MC_Stunt# : [ERROR] => AdService/Rewarded/Facebook : Ad Failed to Load! " + Error);
                mAdResult = AdResult.FailedToLoad;
            };

            // Reklam gösterimi kaydedildiğinde çağrılır ...
            mAd.RewardedVideoAdWillLogImpression = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Facebook : Ad Logged Impression...");
                mAdResult = AdResult.Opening;
            };

            // Reklam başarıyla sonuçlandığında çağrılır ...
            mAd.RewardedVideoAdDidSucceed = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Facebook : Ad Started...");
                mAdResult = AdResult.Started;
            };

            // Reklam tamamlandığında çağrılır ...
            mAd.RewardedVideoAdComplete = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Facebook : Rewarded...");
                // A later close keeps Rewarded.
                mAdResult = AdResult.Rewarded;
            };

            // Reklam kapatıldığında çağrılır ...
            mAd.RewardedVideoAdDidClose = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Facebook : Ad Skipped...");
                if (mAdResult != AdResult.Rewarded)
                {
                    mAdResult = AdResult.Skipped;
                }
                // Reloads right after closing, so IsLoaded turns true again once
                // RewardedVideoAdDidLoad fires for the new ad.
                LoadAd();
            };

            // Reklama tıklandığında çağrılır ...
            mAd.RewardedVideoAdDidClick = () => {
                Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Facebook : Ad Clicked...");
                mAdResult = AdResult.LeavingApp;
            };

            // Runs only after every callback is assigned, so the load outcome has handlers.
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
            mIsLoaded = false;
            // Show does not check mIsLoaded; AdService checks IsLoaded before calling it.
            mAdResult = AdResult.Initializing;
        }

        // Eventlerden alınan reklam sonuçlarını döndürür ...
        public AdResult GetResult()
        {
            return mAdResult;
        }
    }
}
