/*
 * Picks among several ad networks behind the IAd interface. The constructor builds one
 * interstitial network and two rewarded networks, orders the rewarded ones by a
 * semicolon-separated config string, and starts loading all of them. Each Show call walks its
 * ordered array, shows the first network that reports a loaded ad and remembers it, then asks
 * every unloaded network to load again. GetInterstitialResult and GetRewardedResult read the
 * outcome from whichever network was shown last, so they depend on an earlier Show call having
 * found a loaded ad.
 */
using System;
using UnityEngine;

namespace NordeTia
{
    public class AdService
    {
        /// <summary>
        /// Rewarded networks in config order; index 0 is tried first by ShowRewarded.
        /// </summary>
        private IAd[] mRewardedVideoAdNetworks;
        private IAd[] mInterstitialAdNetworks;
        /// <summary>
        /// Set only when a Show call finds a loaded network; read by the Get...Result methods.
        /// </summary>
        private IAd mCurrentRewarded;
        private IAd mCurrentInterstitial;

        public AdService(GameObject Canvas = null)
        {
            // Each order string is a semicolon-separated list of network names, so "Unity;Admob"
            // becomes ["Unity", "Admob"] and Unity is tried first.
            string[] InterstitialOrder  = Assets.Scripts.Config.GameConfig.InterstitialOrder.Split(';');
            string[] RewardedOrder      = Assets.Scripts.Config.GameConfig.RewardedOrder.Split(';');

            // Sized by the number of names in the config, not by the number of networks built, so
            // each listed name owns one slot.
            mRewardedVideoAdNetworks    = new IAd[RewardedOrder.Length];
            // Interstitials use one fixed Admob slot; InterstitialOrder is split above but does
            // not change this array.
            mInterstitialAdNetworks     = new IAd[1];

            InterstitialAdmob mInterstitialAdmob = new InterstitialAdmob();
            mInterstitialAdmob.Initialize("YOUR_ADMOB_INTERSTITIAL_UNIT_ID", null, null);
            mInterstitialAdNetworks[0] = mInterstitialAdmob;

            RewardedAdmob mRewardedAdmob    = new RewardedAdmob();
            RewardedUnity mRewardedUnity    = new RewardedUnity();
            mRewardedAdmob.Initialize("YOUR_ADMOB_REWARDED_UNIT_ID", null, null);
            mRewardedUnity.Initialize("rewardedVideo", "YOUR_UNITY_GAME_ID", null);
            // Fills mRewardedVideoAdNetworks before the loads below, because the Load and Show
            // loops call methods on every slot.
            OrderRewardedAdNetworks(mRewardedVideoAdNetworks, RewardedOrder, mRewardedAdmob, mRewardedUnity);

            LoadInterstitialAds();
            LoadRewardedAds();
        }

        // Reklam ağlarını, betiğin başında verilen sıraya göre yeniden düzenler ...
        private void OrderInterstitialAdNetworks(IAd[] ArrayToOrder, string[] AdNetworkNames, params IAd[] AdNetworks)
        {
            // Same mapping as OrderRewardedAdNetworks, but for the Facebook and Admob interstitial
            // classes.
            for (int i = 0; i < AdNetworkNames.Length; i++)
            {
                Type Type = null;
                switch (AdNetworkNames[i])
                {
                    case "Facebook":
                        Type = typeof(InterstitialFacebook);
                        break;
                    case "Admob":
                        Type = typeof(InterstitialAdmob);
                        break;
                }

                for (int j = 0; j < AdNetworks.Length; j++)
                {
                    if (Type == AdNetworks[j].GetType())
                    {
                        ArrayToOrder[i] = AdNetworks[j];
                        break;
                    }
                }
            }
        }

        // Reklam ağlarını, betiğin başında verilen sıraya göre yeniden düzenler ...
        private void OrderRewardedAdNetworks(IAd[] ArrayToOrder, string[] AdNetworkNames, params IAd[] AdNetworks)
        {
            // Maps each configured name to a class and copies the matching network into the same
            // index. A name with no case leaves Type null, which matches no network, so that slot
            // stays null. A repeated name puts the same instance into two slots.
            for (int i = 0; i < AdNetworkNames.Length; i++)
            {
                Type Type = null;
                switch (AdNetworkNames[i])
                {
                    case "Admob":
                        Type = typeof(RewardedAdmob);
                        break;
                    case "Unity":
                        Type = typeof(RewardedUnity);
                        break;
                }

                // Compares exact runtime types, so a subclass of RewardedAdmob would not match
                // here.
                for (int j = 0; j < AdNetworks.Length; j++)
                {
                    if (Type == AdNetworks[j].GetType())
                    {
                        ArrayToOrder[i] = AdNetworks[j];
                        break;
                    }
                }
            }
        }

        // Gönderilen ağ serisini yüklüyor ...
        private void LoadInterstitialAds()
        {
            foreach (IAd AdNetwork in mInterstitialAdNetworks)
            {
                // Only networks that report no ad are asked to load.
                if (!AdNetwork.IsLoaded())
                {
                    AdNetwork.LoadAd();
                }
            }
        }

        // Gönderilen ağ serisini yüklüyor ...
        private void LoadRewardedAds()
        {
            foreach (IAd AdNetwork in mRewardedVideoAdNetworks)
            {
                if (!AdNetwork.IsLoaded())
                {
                    AdNetwork.LoadAd();
                }
            }
        }

        // Gönderilen ağ serisinde, yüklenecek reklamları kontrol ediyor ...
        public bool IsInterstitialAvailable()
        {
            // Returns true as soon as any network reports a loaded ad; array order does not change
            // the answer.
            foreach (IAd AdNetwork in mInterstitialAdNetworks)
            {
                if (AdNetwork.IsLoaded())
                {
                    return true;
                }
            }

            return false;
        }

        // Gönderilen ağ serisinde, yüklenecek reklamları kontrol ediyor ...
        public bool IsRewardedAvailable()
        {
            foreach (IAd AdNetwork in mRewardedVideoAdNetworks)
            {
                if (AdNetwork.IsLoaded())
                {
                    return true;
                }
            }

            return false;
        }

        // Sırayla yüklenmiş geçiş reklamlarını gösterir, eğer yüklenmemiş bir reklam bulursa ağları yeniden yükler ...
        public void ShowInterstitial()
        {
            // Becomes true once any network ahead of the shown one reports no ad, or every network
            // does when none is shown.
            bool IsAnyLoaded = false;
            foreach (IAd AdNetwork in mInterstitialAdNetworks)
            {
                // The first loaded network in array order wins, and later networks are not
                // checked.
                if (AdNetwork.IsLoaded())
                {
                    mCurrentInterstitial = AdNetwork;
                    AdNetwork.Show();
                    break;
                }

                IsAnyLoaded = true;
            }
            
            // With the single Admob slot, a loaded ad is shown and nothing is reloaded here, since
            // InterstitialAdmob reloads itself on close; an unloaded one sets the flag and gets a
            // new LoadAd.
            if (IsAnyLoaded)
            {
                LoadInterstitialAds();
            }
        }

        // Sırayla yüklenmiş ödüllü reklamları gösterir, eğer yüklenmemiş bir reklam bulursa ağları yeniden yükler ...
        public void ShowRewarded()
        {
            bool IsAnyLoaded = false;
            foreach (IAd AdNetwork in mRewardedVideoAdNetworks)
            {
                if (AdNetwork.IsLoaded())
                {
                    mCurrentRewarded = AdNetwork;
                    AdNetwork.Show();
                    break;
                }

                // The log names any network that is not RewardedAdmob as Unity.
                Debug.Log("#MC_Stunt# : [ERROR] => AdService/Rewarded/" + ((AdNetwork.GetType() == typeof(RewardedAdmob)) ? "Admob" : "Unity") + " : Ad did not loaded...");
                IsAnyLoaded = true;
            }

            // Example with order [Admob, Unity]: Admob is unloaded and Unity is ready, so Unity is
            // shown, and the flag set by Admob makes LoadRewardedAds request a new Admob ad; if
            // the first network is loaded, nothing is reloaded here.
            if (IsAnyLoaded)
            {
                LoadRewardedAds();
            }
        }

        // Ortaya çıkan geçiş reklamının sonucunu getirir ...
        public AdResult GetInterstitialResult()
        {
            // Throws if no interstitial has been shown yet, because mCurrentInterstitial is still
            // null; otherwise returns that network's latest event-driven state.
            return mCurrentInterstitial.GetResult();
        }
        
        // Ortaya çıkan ödüllü reklamın sonucunu getirir ...
        public AdResult GetRewardedResult()
        {
            // Needs an earlier successful ShowRewarded, for the same reason as
            // GetInterstitialResult.
            return mCurrentRewarded.GetResult();
        }
    }
}
