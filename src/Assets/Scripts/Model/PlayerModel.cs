/*
 * Holds the player's saved progress and money: coins, owned vehicles, per-level results,
 * inventory, settings and reward data. OnPostConstruct calls Reset after injection, so the
 * collections and default settings exist before other methods use them. Coin changes go through
 * the Coin setter, which announces them on the injected dispatcher. The two cash-out methods also
 * dispatch a cash-out sound. Level results live in a list whose slot i holds level i + 1.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Model.Vo;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Assets.Scripts.Model
{
    [Serializable, DataContract]
    public class PlayerModel: IPlayerModel
    {
        /// <summary>
        /// [NonSerialized] keeps the event dispatcher out of binary serialization; it comes from
        /// injection instead.
        /// </summary>
        [NonSerialized]
        IEventDispatcher _dispatcher;

        public PlayerModel()
        {

        }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher
        {
            get
            {
                return _dispatcher;
            }

            set
            {
                _dispatcher = value;
            }
        }

        private int _coin;

        public Inventory Inventory { set; get; }
        public List<LevelResultVo> Results { get; set; }
        public int HardCurrency { set; get; }

        public Dictionary<int, VehicleStateVo> VehicleMap { get; set; }
        public int LastLevelIndex { get; set; }
        public int NextLevelIndex { get; set; }
        public int SelectedCarId { get; set; }

        public SettingsVo Settings { get; set; }
        public int FailCount { get; set; }
        public int AveragePoint { get; set; }
        public int TotalGainedCoin { set; get; }
        public int TotalGainedDiamond { set; get; }

        public bool NeverShowRate { get; set; }
        public int Level { set; get; }

        public int Coin
        {
            get
            {
                return _coin;
            }

            // Dispatches CoinChanged with the new balance only when the value differs, so Reset's
            // Coin = 0 on a fresh model, where it is already 0, sends nothing.
            set
            {
                if (_coin == value)
                {
                    return;
                }

                _coin = value;

                dispatcher.Dispatch(GameEvent.CoinChanged, _coin);
            }
        }

        /// <summary>
        /// True while fewer vehicles are owned than exist in total, e.g. 3 owned of 5 gives true.
        /// </summary>
        public bool PurchaseAvailable(int totalVehicleCount)
        {
            return VehicleMap.Count < totalVehicleCount;
        }

        public bool HasCash(int amount)
        {
            return Coin >= amount;
        }

        /// <summary>
        /// Spends only when the balance covers the amount: with 100 coins, CashOut(150) returns
        /// false and changes nothing, while CashOut(60) leaves 40 and plays the cash-out sound.
        /// </summary>
        public bool CashOut(int amount)
        {
            if (Coin >= amount)
            {
                Coin -= amount;
                dispatcher.Dispatch(GameEvent.PlayAudio, Enum.AudioClipType.CashOut);

                return true;
            }
            else
                return false;
        }

        public void AddExp(int amount)
        {
        }

        /// <summary>
        /// Deducts without checking the balance, so Coin can go negative, e.g. 30 - 50 = -20.
        /// </summary>
        public void CashOutWithDebt(int amount)
        {
            Coin -= amount;
            dispatcher.Dispatch(GameEvent.PlayAudio, Enum.AudioClipType.CashOut);
        }


        /// <summary>
        /// Always returns true; the setter fires CoinChanged unless amount is 0.
        /// </summary>
        public bool CashIn(int amount)
        {
            Coin += amount;
            return true;
        }

        /// <summary>
        /// Inserts or replaces by Id, so the map holds at most one state per vehicle.
        /// </summary>
        public void AddVehicle(VehicleStateVo status)
        {
            if (VehicleMap.ContainsKey(status.Id))
            {
                VehicleMap[status.Id] = status;
            }
            else
            {
                VehicleMap.Add(status.Id, status);
            }
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public VehicleStateVo GetVehicleById(int id)
        {
            return VehicleMap.ContainsKey(id) ? VehicleMap[id] : null;
        }

        public void ClearVehicles()
        {
            VehicleMap.Clear();
        }

        [PostConstruct]
        public void OnPostConstruct()
        {
            Reset();
        }

        /// <summary>
        /// Restores a fresh profile: empty results and vehicles, an inventory with one "red"
        /// painting, level indexes 0 and 1, zero coins, car 1 selected and new reward data.
        /// </summary>
        public void Reset()
        {
            Results = new List<LevelResultVo>();
            VehicleMap = new Dictionary<int, VehicleStateVo>();
            Inventory = new Inventory();
            Inventory.Items = new List<InventoryItem>();
            Inventory.Items.Add(new InventoryItem() { ItemType = Service.ItemType.Paintings, Count = 1, ItemId= "red" });
            LastLevelIndex = 0;
            NextLevelIndex = 1;
            Coin = 0;
            SelectedCarId = 1;
            String language = "en";
            RewardData = new RewardUserData();
            NeverShowRate = false;

            // The language stays "en" unless the device culture is supported.
            var cultureInfo = SmartLocalization.LanguageManager.Instance.GetDeviceCultureIfSupported();
            if (cultureInfo != null)
            {
                language = cultureInfo.languageCode;
            }

            var controlType = Enum.ControlType.A;
            var controllerType = Config.GameConfig.DefaultControllerType;

            // Only configured values 0 to 5 are cast to ControlType; anything else keeps
            // ControlType.A.
            if (controllerType >= 0 && controllerType < 6)
            {
                controlType = (Enum.ControlType)controllerType;
            }

            Settings = new SettingsVo
            {
                ControllerType = controlType,
                Language = language,
                IsReverseCameraOn = false,
                Volume = 0.45f,
                Music = 1,
                Quality = -1,
                ShowRateUs = true,
                CameraMode = Enum.CameraMode.Follow
            };
        }

        /// <summary>
        /// Results are indexed by level Index starting at 1. If no slot exists yet for that level,
        /// the result is appended; otherwise it replaces the stored one only when it has more
        /// stars. Example: with 3 stored, Index 4 is appended as slot 3, while Index 2 with 3 stars
        /// replaces a 2-star slot 1. Slots match Index only when levels are added in order.
        /// </summary>
        public void AddResult(LevelResultVo newResult)
        {
            if (Results.Count == 0 || Results.Count <= newResult.Index - 1)
            {
                Results.Add(newResult);
            }
            else
            {
                var oldResult = Results[newResult.Index - 1];

                if (oldResult.StarCount < newResult.StarCount)
                {
                    Results[newResult.Index - 1] = newResult;
                }
            }
        }
        int lastPlayedLevel;
        public int LastPlayedLevel
        {
            get => lastPlayedLevel;
            set => lastPlayedLevel = value;
        }

        /// <summary>
        /// index is 1-based; a level with no stored result gives 0, e.g. with 2 results, index 3
        /// returns 0.
        /// </summary>
        public int GetCollectedStarCount(int index)
        {
            var count = Results.Count;

            if (count >= index)
            {
                var res = Results[index - 1]; //start from 1
                return res.StarCount;
            }

            return 0;
        }

        public RewardUserData RewardData { get; set; }
    }
}
