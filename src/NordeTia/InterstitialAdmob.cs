/*
 * Wraps a Google Mobile Ads interstitial behind IAd. Initialize creates the ad for a unit ID,
 * hooks its events and starts the first load. The events update a loaded flag and an AdResult that
 * callers poll through IsLoaded and GetResult, while Show clears the flag and resets the result
 * until events arrive. Closing the ad starts the next load on its own.
 * It is also the AdMob interstitial adapter (IAdAdapter) of Assets.Scripts.Service.Ad.AdService:
 * there Init starts it for ZoneId, Show(time) shows a loaded ad, clears Count, restarts the
 * Duration timer when asked and waits for the close, which it reports to that service.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace NordeTia
{
    public class InterstitialAdmob : AdAdapter, IAd
    {
        InterstitialAd mAd;
        AdRequest mRequest;
        AdResult mAdResult;

        /// <summary>
        /// Set only by Ad_OnAdLoaded and cleared only by Show; a failed load leaves it unchanged.
        /// </summary>
        bool mIsLoaded;

        // Reklam ağını hazırlar...
        public override void Initialize(string UnitID, string AppId = null, GameObject Canvas = null)
        {
            mAd = new InterstitialAd(UnitID);

            // Handlers are attached before the LoadAd call at the end, so the events from that
            // first request reach them.
            mAd.OnAdLoaded +=                   Ad_OnAdLoaded;
            mAd.OnAdFailedToLoad +=             Ad_OnAdFailedToLoad;
            mAd.OnAdOpening +=                  Ad_OnAdOpening;
            mAd.OnAdClosed +=                   Ad_OnAdClosed;
            mAd.OnAdLeavingApplication +=       Ad_OnAdLeavingApplication;

            // One request object is built here and reused for every later LoadAd.
            mRequest = new AdRequest.Builder().Build();

            LoadAd();
        }

        // Reklamın varlığını döndürür ...
        public override bool IsLoaded()
        {
            return mIsLoaded;
        }

        // Reklamı ağdan çeker ...
        public override void LoadAd()
        {
            mAd.LoadAd(mRequest);
        }

        // Ağ üzerinden çekilen reklamı gösterir ...
        public override void Show()
        {
            mAd.Show();
            // Cleared right after Show, so AdService will not pick this network again until the
            // next Ad_OnAdLoaded.
            mIsLoaded = false;
            mAdResult = AdResult.Initializing;
        }

        // Eventlerden alınan reklam sonuçlarını döndürür ...
        public AdResult GetResult()
        {
            return mAdResult;
        }
        

        // Ağ üzerinden reklamın hazır olduğunu bildiren event ...
        private void Ad_OnAdLoaded(object sender, EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Admob : Ad Loaded...");
            mIsLoaded = true;
            mAdResult = AdResult.Loaded;
        }

        // Ağ üzerinden reklam çekme sırasında hata alındığını bidiren event ...
        private void Ad_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.LogError("#MC_Stunt# : [ERROR] => AdService/Interstitial/Admob : Ad Failed to Load! " + e.Message);
            mAdResult = AdResult.FailedToLoad;
        }
        
        // Ağ üzerinden çekilen reklamın açıldığını bildiren event ...
        private void Ad_OnAdOpening(object sender, EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Admob : Ad Opening...");
            mAdResult = AdResult.Opening;
        }

        // Ağ üzerinden çekilen reklamın kapatıldığını bildiren event ...
        private void Ad_OnAdClosed(object sender, EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Admob : Ad Closed...");
            // A closed interstitial is reported as Rewarded; once the reload below succeeds,
            // Ad_OnAdLoaded replaces it with Loaded, so the close outcome can be read only until
            // then.
            mAdResult = AdResult.Rewarded;
            LoadAd();
            if (mService != null)
            {
                mService.Close();
            }
        }

        // Ağ üzerinden çekilen reklamın oynatılmasından kaynaklı uygulamadan reklamı geçerek çıkıldığını bildiren event ...
        private void Ad_OnAdLeavingApplication(object sender, EventArgs e)
        {
            Debug.Log("#MC_Stunt# : [INFO] => AdService/Interstitial/Admob : Leaving application...");
            mAdResult = AdResult.LeavingApp;
        }
    }
}
