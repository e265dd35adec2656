/*
 * Contract for the player profile: level results, level indices, the selected car, Coin and
 * HardCurrency balances, an Inventory, VehicleStateVo entries keyed by int id, settings and reward
 * data. Level, AveragePoint and the two total gained counters have only getters, so callers can
 * read them but cannot assign them.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Model.Vo;
using UnityEngine.UI;

namespace Assets.Scripts.Model
{
    public interface IPlayerModel
    {
        List<LevelResultVo> Results { get; set; }
        int LastLevelIndex { get; set; }
        int NextLevelIndex { get; set; }
        int SelectedCarId { get; set; }
        int Level { get; }
        int Coin { get; set; }
        Inventory Inventory { get; set; }
        int HardCurrency { get; set; }
        Dictionary<int, VehicleStateVo> VehicleMap { get; set; }
        SettingsVo Settings { get; set; }
        int FailCount { get; set; }
        int AveragePoint { get; }

        int TotalGainedCoin { get; }
        int TotalGainedDiamond { get; }
        bool PurchaseAvailable(int totalVehicleCount);
        /// <summary>
        /// HasCash, CashOut and CashIn return bool, so a caller can branch on the result;
        /// CashOutWithDebt returns nothing.
        /// </summary>
        bool HasCash(int amount);
        bool CashOut(int amount);
        void AddExp(int amount);
        void CashOutWithDebt(int amount);
        int GetCollectedStarCount(int index);
        bool CashIn(int amount);
        void AddVehicle(VehicleStateVo status);
        void ClearVehicles();
        VehicleStateVo GetVehicleById(int id);
        void AddResult(LevelResultVo newResult);
        RewardUserData RewardData { get; set; }

        int LastPlayedLevel { get; set; }


        bool NeverShowRate { get; set; }

        void Reset();
    }
}
