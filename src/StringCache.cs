/*
 * Builds tables of zero-padded number strings once, so timer labels can reuse the same strings
 * instead of formatting new ones each frame.
 */
using System.Collections.Generic;

public static class StringCache
{
    public static List<string> hundreds;
    public static List<string> tens;

    /// <summary>
    /// Rebuilds both tables together, holding "00" to "99" and "000" to "999".
    /// </summary>
    public static void CreateStrings()
    {
        hundreds = new List<string>(1000);
        tens = new List<string>(100);

        for (int i = 0; i <= 99; i++)
            tens.Add(i.ToString("00"));

        for (int i = 0; i <= 999; i++)
            hundreds.Add(i.ToString("000"));
    }

    public static string IntToStr_Tens(int index)
    {
        if (tens == null)
            CreateStrings();

        // Indexes outside 0 to 99 throw ArgumentOutOfRangeException; callers must keep values in
        // range.
        return tens[index];
    }

    public static string IntToStr_Hundreds(int index)
    {
        if (hundreds == null)
            CreateStrings();

        return hundreds[index];
    }
}
