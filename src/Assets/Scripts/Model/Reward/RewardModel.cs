/*
 * Tracks the daily reward cycle: a streak counter, the time the next reward may be claimed, and
 * whether the streak has lapsed. RecordSession starts a coroutine on the context view. It reads
 * epoch seconds from a web time service, falling back to the device clock, and then advances that
 * value once per real second. After the first fetch it cancels a lapsed streak and dispatches
 * "RewardModelReady". Claim readiness compares UserData.NextRewardTime with the device UTC clock,
 * while the lapse check uses the fetched time. UserData must be set, for example by Reset, before
 * these run.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Service;
using Assets.Scripts.View.Menu.Reward;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Model.Reward
{
    public class RewardModel : IRewardModel
    {
        private const string Url = "https://currentmillis.com/time/seconds-since-unix-epoch.php";
        private int _currentTime;
        private bool _inited;
        private MonoBehaviour _root;
        private bool isReady;

        public RewardModel()
        {
        }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public RewardUserData UserData { get; set; }
        public RewardData RewardData { get; set; }

        public bool IsReady => isReady;

        /// <summary>
        /// Lapsed once 172800 seconds, two days, have passed since the last claim; a
        /// LastSessionTime of 0, as left by Cancel, always counts as lapsed.
        /// </summary>
        public bool IsCancel
        {
            get
            {
                var   elapsedSecond    = _currentTime - UserData.LastSessionTime;
                var   remainingSeconds = 172800  - elapsedSecond; //2 days cancellation
                return remainingSeconds <= 0;
            }
        }

        private TimeSpan rewardPeriod = TimeSpan.FromHours(20);

        //remaining time of reward availablity
        public int RemainingTime
        {
            // Gives the seconds until the next claim and updates isReady as a side effect. Once
            // ready it returns 0 without rechecking until GetReward clears the flag. The cast
            // truncates, so the +1 rounds up: 10.4 seconds left reports 11.
            get
            {
                if (IsReady)
                {
                    return 0;
                }

                var remainingTimeSpan = UserData.NextRewardTime.Subtract(DateTime.UtcNow);

                if (remainingTimeSpan.TotalSeconds <= 0)
                {
                    isReady = true;
                }
                else
                {
                    isReady = false;
                }

                return remainingTimeSpan.TotalSeconds > 0 ? ((int)remainingTimeSpan.TotalSeconds + 1) : 0;
            }
        }


        /// <summary>
        /// If the stored claim time lies more than one reward period of 20 hours ahead, it is
        /// pulled back to 20 hours from now and a save is requested, e.g. 30 hours ahead becomes
        /// 20.
        /// </summary>
        public void ValidateNextRewardTime()
        {    
            if (UserData.NextRewardTime.Subtract(DateTime.UtcNow)> rewardPeriod)
            {
                UserData.NextRewardTime = DateTime.UtcNow.Add(rewardPeriod);
                dispatcher.Dispatch(GameEvent.SaveGame);
            }
        }

        public int CurrentTime
        {
            get
            {
                return _currentTime;
            }
        }


        /// <summary>
        /// Records a claim: raises the streak, stamps the fetched time as the last session,
        /// schedules the next claim 20 hours ahead, then notifies the reward screen and requests a
        /// save.
        /// </summary>
        public void GetReward(int index)
        {
            UserData.SuccessiveSessionCount += 1;
            UserData.LastSessionTime = _currentTime;
            UserData.NextRewardTime = DateTime.UtcNow.AddSeconds(rewardPeriod.TotalSeconds);
            isReady = false;

            // The streak wraps after the fifth claim, so it stays within 0 to 4: 4 becomes 5 and
            // then 0.
            if(UserData.SuccessiveSessionCount == 5)
            {
                UserData.SuccessiveSessionCount = 0;
            }

            dispatcher.Dispatch(DailyRewardScreenEvent.TimeReady);
            dispatcher.Dispatch(GameEvent.SaveGame);
        }

        /// <summary>
        /// Does nothing once the first fetch has finished; otherwise contextView must carry a
        /// ContextView to host the coroutines.
        /// </summary>
        public void RecordSession()
        {
            if (_inited)
            {
                return;
            }

            _root = contextView.GetComponent<ContextView>();
            _root.StartCoroutine(GetEpoch());
        }

        /// <summary>
        /// Seconds since the Unix epoch, taken from the device UTC clock and truncated to int.
        /// </summary>
        public int GetTime()
        {
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (int)(DateTime.UtcNow - startTime).TotalSeconds;
        }

        private IEnumerator GetEpoch()
        {
            var www = new WWW(Url);
            yield return www;
            int currentTime = GetTime();
            int serverTime;

            // Any response text that does not parse as an integer keeps the device time.
            bool success = int.TryParse(www.text, out serverTime);

            if (success)
            {
                currentTime = serverTime;
            }

            _currentTime = currentTime;
            _inited = true; 
            _root.StartCoroutine(TimeTick());

            // The lapse check has to wait until _currentTime holds a fetched value, so it runs
            // here and not in RecordSession.
            if (IsCancel)
            {
                Cancel();
            }

            dispatcher.Dispatch("RewardModelReady");
            Debug.Log("_currentTime: " + _currentTime);
        }

        /// <summary>
        /// Adds one every real second, unaffected by Time.timeScale, and starts a fresh copy of
        /// itself after each wait.
        /// </summary>
        private IEnumerator TimeTick()
        {
            yield return new WaitForSecondsRealtime(1);
            _currentTime++;
            _root.StartCoroutine(TimeTick());
        }

        public void Reset()
        {
            UserData = new RewardUserData();
        }

        /// <summary>
        /// Zeroing LastSessionTime makes IsCancel true until GetReward stamps a new time.
        /// </summary>
        public void Cancel()
        {
            UserData.LastSessionTime = 0;
            UserData.SuccessiveSessionCount = 0;
        }

        /// <summary>
        /// Builds a fixed table: one-off coin rewards of 80, 20 and 50 for download, like and
        /// follow, plus five daily coin amounts from GameConfig.
        /// </summary>
        public void LoadData()
        {
            RewardData = new RewardData()
            {
                DownloadReward = new RewardVo() { Amount = 80, Type = "Coin" },
                LikeReward = new RewardVo() { Amount = 20, Type = "Coin" },
                FollowReward = new RewardVo() { Amount = 50, Type = "Coin" },
                List = new List<RewardVo>()
                {
                     new RewardVo(){ Amount  = Config.GameConfig.DailyRewardDay1, Type  = "Coin"},
                     new RewardVo(){ Amount  = Config.GameConfig.DailyRewardDay2, Type  = "Coin"},
                     new RewardVo(){ Amount  = Config.GameConfig.DailyRewardDay3, Type  = "Coin"},
                     new RewardVo(){ Amount  = Config.GameConfig.DailyRewardDay4, Type  = "Coin"},
                     new RewardVo(){ Amount  = Config.GameConfig.DailyRewardDay5, Type  = "Coin"}
                }
            };
        }
    }
}
