/*
 * Formats seconds as MM:SS.cc text and reuses one shared static StringBuilder across calls, so
 * calls from several threads at once would share it.
 */
using System;
using System.Text;

public static class TimeHelper
{
    public static StringBuilder _builder;
    public static TimeSpan _timeSpan;

    public static string ConvertFloatToMMSSssFormat(float value)
    {
        if (_builder == null)
        {
            _builder = new StringBuilder();
        }

       _timeSpan = TimeSpan.FromSeconds(value);
        var minutes = _timeSpan.Minutes;
        var seconds = _timeSpan.Seconds;
        // Keeps hundredths, and Minutes drops whole hours: 75.456 gives "01:15.45", 3700 gives
        // "01:40.00".
        var miliseconds = _timeSpan.Milliseconds / 10;

        _builder.Remove(0, _builder.Length);
        _builder.Append(minutes.ToString("00"));
        _builder.Append(":");
        _builder.Append(seconds.ToString("00"));
        _builder.Append(".");
        _builder.Append(miliseconds.ToString("00"));

        return _builder.ToString();
    }
}
