/*
 * Holds the state of the level attempt in progress: the game state, elapsed and remaining time,
 * time scale, fail and reward details, and a snapshot taken at the last checkpoint. Reset starts
 * an attempt from a fresh result and the level's time budget. When a checkpoint object is set,
 * Reset restores the snapshot's coins, timers and times instead.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Model
{

    public class GameModel : IGameModel
    {
        /// <summary>
        /// A non-null value means a checkpoint was reached. Reset uses this to decide whether to
        /// restore the Checkpoint* values.
        /// </summary>
        GameObject lastCheckPoint;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher Dispatcher { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        public LevelVo CurrentLevel { get; set; }

        public int CurrentLevelIndex { get; set; }

        public float CurrentTimeScale { get; set; }

        public FailType FailType { get; set; }

        public int CheckPointPrice { get; set; }

        public LevelResultVo LastResult { get; set; }

        public float CheckPointTime { get; set; }

        public int CheckPointCoin { get; set; }

        public int CheckPointTimerCount { get; set; }

        public bool AdvicedOnce { get; set; }

        public RewardType RewardType { get; set; }

        public int LastRoadPieceIndex { get; set; }

        /// <summary>
        /// The time budget is the level's base time plus Star1TimePercent percent. With t = 60 and
        /// 20 percent, that gives 60 * 1.2 = 72 seconds. GetLevelItem throws if the index has no
        /// entry.
        /// </summary>
        public void Reset(int levelIndex)
        {
            LastResult = new LevelResultVo(levelIndex);

            State = GameState.Playing;
            CurrentTime = 0;
            RemainingTime = LevelItemsHelper.GetLevelItem(levelIndex).t * (1 + GameConfig.Star1TimePercent / 100f);

            // Resuming from a checkpoint replaces the fresh values with the snapshot and sets
            // CurrentTimeScale back to 1. Without a checkpoint, CurrentTimeScale keeps its old
            // value.
            if (lastCheckPoint != null)
            {
                LastResult.CollectedCoin = CheckPointCoin;
                LastResult.CollectedTimer = CheckPointTimerCount;
                CurrentTime = CheckPointTime;
                RemainingTime = CheckPointTimeRemaining;
                CurrentTimeScale = 1;
            }
        }

        public float CurrentTime { get; set; }

        private GameState _state;
        public GameState State
        {
            get
            {
                return _state;
            }
            set { _state = value; }
        }

        /// <summary>
        /// Starts at normal speed.
        /// </summary>
        private float _timeScale = 1;
        public float TimeScale
        {
            get
            {
                return _timeScale;
            }
            set
            {
                _timeScale = value;
            }
        }

        public GameObject LastCheckPoint
        {
            get
            {
                return lastCheckPoint;
            }
            set
            {
                lastCheckPoint = value;
            }
        }

        public int LastEnvironment { get; set; }

        public float RemainingTime { get; set; }

        public float CheckPointTimeRemaining { get; set; }
        public bool TimeBuyAdviced { get; set; }
        public bool CheckPointUsed { get; set; }
    }
}
