using System;
using UnityEngine;

/// <summary>
/// Random helpers built on Unity's generator. PercentChanceRoll is true when a float drawn from 0
/// to 100 is at most percent. DiceRoll is true when a draw from 0 to sides - 1 is 0, so six sides
/// gives a one-in-six chance.
/// </summary>
public static class RandomHelper
{
    public static bool PercentChanceRoll(float percent)
    {
        float randomValue = UnityEngine.Random.Range(0f, 100f);
        if (randomValue <= percent)
            return true;
        else
            return false;
    }

    public static bool DiceRoll(int sides)
    {
        int randomValue = UnityEngine.Random.Range(0, sides);
        if (randomValue == 0)
            return true;
        else
            return false;
    }
}
