/*
 * Adapts Unity Ads to IAd. Initialize starts the SDK with AppId as the game ID and prepares show
 * options whose callback maps the final ShowResult to an AdResult. Readiness is read live from
 * Advertisement.IsReady, so this class keeps no loaded flag and its LoadAd does nothing.
 * It is also the Unity Ads rewarded adapter (IAdAdapter) of Assets.Scripts.Service.Ad.AdService:
 * there Init starts it, Show(time) shows a ready ad, clears Count, restarts the Duration timer when
 * asked and waits for the result; a finished ad grants that service's requested reward, and every
 * result closes the wait.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace NordeTia
{
    public class RewardedUnity : AdAdapter, IAd
    {
        AdResult mAdResult;
        ShowOptions mOptions;

        public override void Initialize(string UnitId, string AppId = null, GameObject Canvas = null)
        {
            // AdService passes the game ID as the second argument, so AppId, not UnitId, is what
            // reaches Advertisement.Initialize.
            Advertisement.Initialize(AppId);
            mOptions = new ShowOptions { resultCallback = ShowResultCallback };
        }

        // Reklamın varlığını döndürür ...
        public override bool IsLoaded()
        {
            return Advertisement.IsReady();
        }

        // Reklamı ağdan çeker ...
        public override void LoadAd()
        {
        }

        // Ağ üzerinden çekilen reklamı gösterir ...
        public override void Show()
        {
            Advertisement.Show(mOptions);
            // Initializing stays until ShowResultCallback reports Failed, Skipped or Finished.
            mAdResult = AdResult.Initializing;
        }

        // Eventlerden alınan reklam sonuçlarını döndürür ...
        public AdResult GetResult()
        {
            return mAdResult;
        }

        // Ağ üzerinden çekilen reklamın oynatıldıktan sonra kapatılır veya geçilir revarded yada skip otomatik olarak yakaplanır ...
        private void ShowResultCallback(ShowResult Result)
        {
            // Each ShowResult maps to exactly one AdResult, so GetResult reflects only the latest
            // finished show.
            switch (Result)
            {
                case ShowResult.Failed:
                    Debug.Log("#MC_Stunt# : [ERROR] => AdService/Rewarded/Unity : Ad Failed to Load...");
                    mAdResult = AdResult.FailedToLoad;
                    break;
                case ShowResult.Skipped:
                    Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Unity : Ad Skipped...");
                    mAdResult = AdResult.Skipped;
                    break;
                case ShowResult.Finished:
                    Debug.Log("#MC_Stunt# : [INFO] => AdService/Rewarded/Unity : Ad Rewarded...");
                    mAdResult = AdResult.Rewarded;
                    break;
            }

            if (mService != null)
            {
                if (Result == ShowResult.Finished)
                {
                    mService.RewardType = mService.RequestType;
                }
                mService.Close();
            }
        }
    }
}
