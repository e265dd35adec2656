/*
 * Static test-session flags: Init sets IsTestSession and TestLevelIndex, which otherwise stay
 * false and -1.
 */
using UnityEngine;

public class LevelTestHelperSingleton : MonoBehaviour
{
    public static int TestLevelIndex = -1;
    public static bool IsTestSession = false;

    public static void Init(int LevelIndex)
    {
        IsTestSession = true;
        TestLevelIndex = LevelIndex;
    }

}
