/*
 * Holds the serializable table of per-level times, each entry pairing a level order i with a time
 * t, and looks entries up by order in GameConfig.LevelTimes.
 */
using Assets.Scripts.Config;
using System;
using System.Collections.Generic;

[Serializable]
public class LevelTimes
{
    public List<LevelDetail> list = new List<LevelDetail>();
}

[Serializable]
public class LevelDetail
{
    public int i;
    public int t;
}

public static class LevelItemsHelper
{
    /// <summary>
    /// Linear search by order. It throws instead of returning null, so callers can use the result
    /// directly.
    /// </summary>
    public static LevelDetail GetLevelItem(int order)
    {
        foreach (var item in GameConfig.LevelTimes.list)
        {
            if (item.i == order)
                return item;
        }
        throw new Exception("Level item " + order + " could not be found in LevelItem.xml or remote config");
    }

    /// <summary>
    /// Calls GameConfig.LoadABDefaultValues with the prefix first, then searches
    /// GameConfig.LevelTimes the same way GetLevelItem does.
    /// </summary>
    public static LevelDetail GetABLevelItem(string prefix, int order)
    {
        GameConfig.LoadABDefaultValues(prefix);

        foreach (var item in GameConfig.LevelTimes.list)
        {
            if (item.i == order)
                return item;
        }

        throw new Exception("Level item " + order + " could not be found in LevelItem.xml or remote config");
    }
}
