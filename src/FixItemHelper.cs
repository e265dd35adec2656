/*
 * Decides by exact GameObject name whether an item belongs to a fixed set of prefab instances. The
 * "(Clone)" suffix means only spawned copies match, and every other name, including the bare
 * prefab names, returns false.
 */
using UnityEngine;

public class FixItemHelper
{
    public static bool IsRoadSuitable(GameObject item)
    {
        if (item.name == "1_1(Clone)" || item.name == "1_3(Clone)" || item.name == "1_2(Clone)" || item.name == "1_C_1(Clone)"
            || item.name == "1_C_2(Clone)" || item.name == "1_C_3(Clone)" || item.name == "40(Clone)"
            || item.name == "39(Clone)" || item.name == "mg1(Clone)" || item.name == "mg2(Clone)" || item.name == "mg3(Clone)" || item.name == "mg5(Clone)" || item.name == "mg4(Clone)"
            || item.name == "22(Clone)" || item.name == "8(Clone)" || item.name == "9(Clone)" || item.name == "4(Clone)" || item.name == "5(Clone)")
            return true;

        return false;
    }
}
