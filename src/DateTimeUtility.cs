using System;

/// <summary>
/// Time helpers: the Unix time now, and a countdown text.
/// </summary>
public static class DateTimeUtility
{
    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static double GetUnixTimestampNow()
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    /// <summary>
    /// "hh:mm:ss", the hours counting past a day; a negative span reads as zero.
    /// </summary>
    public static string ToTimeString(TimeSpan timeSpan)
    {
        if (timeSpan < TimeSpan.Zero) timeSpan = TimeSpan.Zero;
        return string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
    }
}
