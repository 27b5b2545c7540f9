using System;
using UnityEngine;

/// <summary>
/// Time helpers: the Unix time now, and a countdown text. Now is the clock time when this class was first used, moved on
/// by the engine's time since start-up.
/// </summary>
public static class DateTimeUtility
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly double StartUnixTimestamp = (DateTime.UtcNow - Epoch).TotalSeconds - Time.realtimeSinceStartupAsDouble;

    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static double GetUnixTimestampNow()
    {
        return StartUnixTimestamp + Time.realtimeSinceStartupAsDouble;
    }

    public static DateTime GetUtcNow()
    {
        return Epoch.AddSeconds(GetUnixTimestampNow());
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
