/*
 * Contract for the state of one run: the GameState phase, current and remaining time, time scale
 * values, the FailType of a lost run, checkpoint data (object, price, time, coin and timer count),
 * the last LevelResultVo and the reward type. Reset is the only method, and it takes the index of
 * a level.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Vo;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public interface IGameModel
    {
        GameState State { get; set; }
        float CurrentTime{ get; set; }
        float RemainingTime { get; set; }
        float CurrentTimeScale { get; set; }
        float TimeScale { get; set; }
        FailType FailType { get; set; }
        GameObject LastCheckPoint { get; set; }
        int LastEnvironment { get; set; }
        int CheckPointPrice { get; set; }
        LevelResultVo LastResult { get; set; }
        float CheckPointTime { get; set; }
        float CheckPointTimeRemaining { get; set; }
        int CheckPointCoin { get; set; }
        int CheckPointTimerCount { get; set; }
        bool AdvicedOnce { get; set; }
        RewardType RewardType { get; set; }
        int LastRoadPieceIndex { get; set; }
        bool TimeBuyAdviced { get; set; }
        bool CheckPointUsed { get; set; }

        void Reset(int levelIndex);
    }
}
