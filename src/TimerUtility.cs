using System;

/// <summary>
/// Timers kept as a UTC file time start and a length in seconds.
/// </summary>
public static class TimerUtility
{
    public static bool IsTimerComplete(long a_startFileTime, int a_seconds)
    {
        return DateTime.UtcNow >= GetEndTime(a_startFileTime, a_seconds);
    }

    /// <summary>
    /// Whole seconds left, never below zero.
    /// </summary>
    public static TimeSpan GetRemainingTimeSpan(long a_startFileTime, int a_seconds)
    {
        TimeSpan temp_remaining = GetEndTime(a_startFileTime, a_seconds) - DateTime.UtcNow;

        if (temp_remaining < TimeSpan.Zero)
        {
            return TimeSpan.Zero;
        }

        return TimeSpan.FromSeconds((int)temp_remaining.TotalSeconds);
    }

    /// <summary>
    /// The part of the timer run so far: 0 at the start, 1 when due, above 1 once past it.
    /// </summary>
    public static float GetTimerPercentage(long a_startFileTime, int a_seconds)
    {
        return (float)((DateTime.UtcNow - DateTime.FromFileTimeUtc(a_startFileTime)).TotalSeconds / a_seconds);
    }

    private static DateTime GetEndTime(long a_startFileTime, int a_seconds)
    {
        return DateTime.FromFileTimeUtc(a_startFileTime).AddSeconds(a_seconds);
    }
}
