/*
 * Wraps the Google Mobile Ads rewarded video singleton behind IAd. Initialize stores the unit ID,
 * hooks seven events on the shared instance and starts a load. The events move an AdResult through
 * Loaded, Opening, Started and Rewarded, then to Skipped on a close with no reward, and they set a
 * loaded flag that Show clears. Callers poll IsLoaded and GetResult, and closing the ad triggers the
 * next load.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace NordeTia
{
    public class RewardedAdmob : IAd
    {
        RewardBasedVideoAd mAd;
        AdRequest mRequest;
        AdResult mAdResult;

        /// <summary>
        /// Kept because this API takes the unit ID on every LoadAd call rather than at
        /// construction.
        /// </summary>
        string mUnitId;
        bool mIsLoaded;

        // Reklam ağını hazırlar...
        public void Initialize(string UnitID, string AppId = null, GameObject Canvas = null)
        {
            mUnitId = UnitID;
            // RewardBasedVideoAd.Instance is one shared object, so every RewardedAdmob subscribes
            // to the same events, and each Initialize call adds another set of handlers.
            mAd = RewardBasedVideoAd.Instance;

            mAd.OnAdLoaded +=                   Ad_OnAdLoaded;
            mAd.OnAdFailedToLoad +=             Ad_OnAdFailedToLoad;
            mAd.OnAdOpening +=                  Ad_OnAdOpening;
            mAd.OnAdStarted +=                  Ad_OnAdStarted;
            mAd.OnAdRewarded +=                 Ad_OnAdRewarded;
            mAd.OnAdClosed +=                   Ad_OnAdClosed;
            mAd.OnAdLeavingApplication +=       Ad_OnAdLeavingApplication;

            // Built once and reused for every load.
            mRequest = new AdRequest.Builder().Build();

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
            mAd.LoadAd(mRequest, mUnitId);
        }

        // Ağ üzerinden çekilen reklamı gösterir ...
        public void Show()
        {
            mAd.Show();
            // Cleared so AdService skips this network until Ad_OnAdLoaded fires for the next ad.
            mIsLoaded = false;
            mAdResult = AdResult.Initializing;
        }

        // Eventlerden alınan reklam sonuçlarını döndürür ...
        public AdResult GetResult()
        {
            return mAdResult;
        }
        

        // Ağ üzerinden reklamın hazır olduğunu bildiren event ...
        private void Ad_OnAdLoaded(object sender, System.EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Admob : Ad Loaded...");
            mIsLoaded = true;
            mAdResult = AdResult.Loaded;
        }

        // Ağ üzerinden reklam çekme sırasında hata alındığını bidiren event ...
        private void Ad_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.LogError("#MC_Stunt# : [ERROR] => AdService/Rewarded/Admob : Ad Failed to Load! " + e.Message);
            // Only the result changes; mIsLoaded keeps its previous value.
            mAdResult = AdResult.FailedToLoad;
        }
        
        // Ağ üzerinden çekilen reklamın açıldığını bildiren event ...
        private void Ad_OnAdOpening(object sender, System.EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Admob : Ad Opening...");
            mAdResult = AdResult.Opening;
        }

        // Ağ üzerinden çekilen reklamın oynatılmasından kaynaklı uygulamadan reklamı geçerek çıkıldığını bildiren event ...
        private void Ad_OnAdLeavingApplication(object sender, System.EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Admob : Leaving application...");
            mAdResult = AdResult.LeavingApp;
        }

        // Ağ üzerinden çekilen reklamın oynetılmasını her başlattığında çağıran event ...
        private void Ad_OnAdStarted(object sender, System.EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Admob : Ad Started...");
            mAdResult = AdResult.Started;
        }

        // Ödülü alındığını bildiren event ...
        private void Ad_OnAdRewarded(object sender, Reward e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Admob : Rewarded...");
            // Fires before Ad_OnAdClosed, which keeps Rewarded.
            mAdResult = AdResult.Rewarded;
        }

        // Ağ üzerinden çekilen reklamın kapatıldığını bildiren event ...
        private void Ad_OnAdClosed(object sender, System.EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Admob : Ad Closed...");
            // A close before Ad_OnAdRewarded reports Skipped; then the next ad is requested, whose
            // Ad_OnAdLoaded later sets Loaded.
            if (mAdResult != AdResult.Rewarded)
            {
                mAdResult = AdResult.Skipped;
            }
            LoadAd();
        }
    }
}
