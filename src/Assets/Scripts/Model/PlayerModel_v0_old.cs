/*
 * The player's saved state in the old save format: level results, coins, owned vehicles by id,
 * settings and reward flags. Every coin change goes through the Coin setter, which dispatches
 * GameEvent.CoinChanged on the injected context dispatcher, so CashIn, CashOut and CashOutWithDebt
 * are all announced; the two cash-outs also ask for the cash-out sound. After injection,
 * OnPostConstruct calls Reset, which builds empty collections and default settings, taking the
 * language from the device when LanguageManager supports it and "en" otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using SmartLocalization;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Model
{
    [Serializable]
    [DataContract]
    public class PlayerModel_v0_old
    {
        /// <summary>
        /// The dispatcher is left out of the binary stream, so a deserialized model has none until
        /// it is injected again, and until then any Coin change that differs from the current value
        /// calls Dispatch on null.
        /// </summary>
        [NonSerialized]
        #region strange.Dispatcher
        private IEventDispatcher _dispatcher;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher
        {
            get { return _dispatcher; }
            set { _dispatcher = value; }
        }

        #region IPlayerModel Members

        public List<LevelResultVo_v0_old> Results { get; set; }

        public int HardCurrency { get; set; }

        public Dictionary<int, VehicleStateVo_v0_old> VehicleMap { get; set; }

        public int LastLevelIndex { get; set; }

        public int SelectedCarId { get; set; }

        public SettingsVo_v0_old Settings { get; set; }

        public int FailCount { get; set; }

        public int AveragePoint { get; set; }

        public int TotalGainedCoin { get; set; }

        public int TotalGainedDiamond { get; set; }

        public int Level { get; set; }

        private int _coin;

        #region IPlayerModel Members


        public int Coin
        {
            get { return _coin; }
            set
            {
                // Setting the same value returns early with no event; Reset's Coin = 0 on a new
                // model therefore dispatches nothing.
                if (_coin == value) return;
                _coin = value;
                dispatcher.Dispatch(GameEvent.CoinChanged, _coin);
                
            }
        }

        #region IPlayerModel Members


        public bool PurchaseAvailable(int totalVehicleCount)
        {
            // True while the player owns fewer vehicles than exist, e.g. 3 owned of 5 gives true
            // and 5 of 5 gives false.
            return VehicleMap.Count < totalVehicleCount;
        }

        public bool HasCash(int amount)
        {
            return Coin >= amount;
        }
    
        /// <summary>
        /// Remove Cash From Player Amount,play clip.Returns False If not enough Cash..
        /// </summary>
        public bool CashOut(int amount)
        {
            // With Coin 100, an amount of 100 leaves 0 and returns true; 101 changes nothing,
            // plays no sound and returns false.
            if ((Coin >= amount))
            {
                Coin -= amount;
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashOut);
                return true;
            }
            return false;
        }

        /// <summary>
        ///  Remove Cash From Player Amount... Dont Check anything
        /// </summary>
        public void CashOutWithDebt(int amount)
        {
            // Nothing is checked, so the balance can go negative: 50 less 80 leaves -30.
            Coin -= amount;
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashOut);
        }

        /// <summary>
        /// Add Cash and return true
        /// </summary>
        public bool CashIn(int amount)
        {
            // Always returns true; CashIn(0) leaves Coin unchanged and so sends no CoinChanged.
            Coin += amount;
            return true;
        }

     

        public void AddVehicle(VehicleStateVo_v0_old status)
        {
            // A status whose Id is already owned replaces the stored one rather than adding a
            // second entry.
            if (VehicleMap.ContainsKey(status.Id))
            {
                VehicleMap[status.Id] = status;
            }
            else
                VehicleMap.Add(status.Id, status);
        }

        public VehicleStateVo_v0_old GetVehicleById(int id)
        {
            // Unknown ids give null instead of throwing.
            return VehicleMap.ContainsKey(id) ? VehicleMap[id] : null;
        }

        public void ClearVehicles()
        {
            VehicleMap.Clear();
        }

        #endregion

        #endregion ////
        #endregion ////
        #endregion

        #region ILifeCycle Members

        [PostConstruct]
        public void OnPostConstruct()
        {
            Reset();
        }

        public void Reset()
        {
            Results = new List<LevelResultVo_v0_old>();
            VehicleMap = new Dictionary<int, VehicleStateVo_v0_old>();
            LastLevelIndex = 0;
            Coin = 0;
            SelectedCarId = 1;
            string deviceLanguage = "en";
            RewardData = new RewardUserData_v0_old();
            SmartCultureInfo languageInfo = LanguageManager.Instance.GetDeviceCultureIfSupported();
            if (languageInfo != null)
                deviceLanguage = languageInfo.languageCode;

            Settings = new SettingsVo_v0_old
                {
                    ControllerType = ControlType.A,
                    Language = deviceLanguage,
                    Volume = 1,
                    Music = 1,
                    Quality = 1,
                    ShowRateUs = true,
                    CameraMode = CameraMode.Follow
                };
        }

        public void AddResult(LevelResultVo_v0_old newResult)
        {
            // Index is 1-based and names slot Index - 1. With 3 results, Index 2 replaces
            // Results[1] only if it has more stars; Index 4, or any larger index, is appended at
            // the end, so slots match levels only when results arrive in level order.
            if (Results.Count > 0 && Results.Count > newResult.Index - 1)
            {
                if (Results[newResult.Index - 1].StarCount < newResult.StarCount)
                    Results[newResult.Index - 1] = newResult;
            }
            else
                Results.Add(newResult);
        }

        #endregion

        /// <summary>
        /// Reset gives this a new, empty reward record.
        /// </summary>
        public RewardUserData_v0_old RewardData { get; set; }
    }

    /// <summary>
    /// Reward-system counters and flags saved with the player model; it only holds values.
    /// </summary>
    [Serializable]
    public class RewardUserData_v0_old
    {
        #region RewardSystemProperties

        public int LastSessionTime { get; set; }
        public int SuccessiveSessionCount { get; set; }
        public bool LikeRewardState { get; set; }
        public bool FollowRewardState { get; set; }
        public bool DownloadRewardState { get; set; }
        #endregion
    }
}
