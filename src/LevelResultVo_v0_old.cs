/*
 * Serializable level-run record with its index, stars, time and coin fields, a coin total and a
 * log string.
 */
using System;

[Serializable]
public class LevelResultVo_v0_old
{
    /// <summary>
    /// Indexes below 1 become 1, and a result starts with one star.
    /// </summary>
    public LevelResultVo_v0_old(int index)
    {
        if (index < 1) index = 1;
        this.Index = index;
        this.StarCount = 1;
    }

    public int Index { set; get; }
    public int StarCount { set; get; }
    public float ElapsedTime { set; get; }

    public int CollectedCoin { get; set; }

    [Obsolete("Do not use this!")]
    public int TotalCoin { set; get; }

    /// <summary>
    /// Collected coins are scaled by the star count, then rewarded and bonus coins are added. For
    /// example, 10 coins, 3 stars, 20 rewarded and 5 bonus give 55.
    /// </summary>
    public int GetTotalCoin()
    {
        return CollectedCoin * StarCount + RewardedCoin + BonusCoin;
    }

    public int RewardedCoin { get; set; }
    public int BonusCoin { get; set; }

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
