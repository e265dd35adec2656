/*
 * Serializable record of one level run with its index, stars, elapsed time and coin counts, plus a
 * coin total and a log string.
 */
using System;
using Assets.Scripts.Config;

namespace Assets.Scripts.Model.Vo
{
    [Serializable]
    public class LevelResultVo
    {
        /// <summary>
        /// Indexes below 1 are raised to 1, and a new result starts with one star.
        /// </summary>
        public LevelResultVo(int index)
        {
            if (index < 1) index = 1;
            Index = index;
            StarCount = 1;
        }

        public int Index { set; get; }
        public int StarCount { set; get; }
        public float ElapsedTime { set; get; }

        public int CollectedCoin { get; set; }

        public int CollectedTimer { get; set; }

        [Obsolete("Do not use this!")]
        public int TotalCoin { set; get; }

        /// <summary>
        /// Collected coins times CoinMultiplier, plus a flat StarCoinMultiplier. With 10 coins and
        /// multipliers of 5 and 20 this gives 70; stars, rewarded and bonus coins are not added.
        /// </summary>
        public int GetTotalCoin()
        {
            return CollectedCoin * GameConfig.CoinMultiplier + GameConfig.StarCoinMultiplier;
        }

        public int RewardedCoin { get; set; }
        public int BonusCoin { get; set; }

        /// <summary>
        /// Formats the time as mm:ss.fff. Only TimeSpan.Minutes is used, so hours are dropped.
        /// </summary>
        public override string ToString()
        {
            var time = TimeSpan.FromSeconds(ElapsedTime);

            string answer = string.Format("{0:D2}:{1:D2}.{2:D3}",
                                          time.Minutes,
                                          time.Seconds,
                                          time.Milliseconds);

            return "" + Index + " -t: " + answer + " -s: " + StarCount + " --c " + CollectedCoin + ", " + RewardedCoin +
                   ", " + BonusCoin + ", " + GetTotalCoin();
        }
    }
}
