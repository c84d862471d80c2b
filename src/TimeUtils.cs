/*
 * Formats a TimeSpan as a two-unit short string, using days and hours if there are days, hours and
 * minutes if there are hours, otherwise minutes and seconds, each zero-padded.
 */
using System;

public static class TimeUtils
{
    /// <summary>
    /// Get time as short string;
    /// </summary>
    /// <param name="_time">Show hours if above 0</param>
    public static string GetShortRemainingTime(TimeSpan _time)
    {
        string timeString;

        // E.g. 1 day 5 hours gives "01d05h", and 45 seconds gives "00m45s".
        if (_time.Days > 0)
        {
            timeString = string.Format("{0}d{1}h", _time.Days.ToString("00"), _time.Hours.ToString("00"));
        }
        else if (_time.Hours > 0)
        {
            timeString = string.Format("{0}h{1}m", _time.Hours.ToString("00"), _time.Minutes.ToString("00"));
        }
        else
        {
            timeString = string.Format("{0}m{1}s", _time.Minutes.ToString("00"), _time.Seconds.ToString("00"));
        }

        return timeString;
    }
}
