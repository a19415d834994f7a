using System;

/// <summary>
/// Converts between DateTime and Unix time in milliseconds (UTC).
/// </summary>
public static class DateManager
{
    private static readonly DateTime s_unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static double DateTimeToUnixTimestampMilliseconds(DateTime a_dateTime)
    {
        return (a_dateTime.ToUniversalTime() - s_unixEpoch).TotalMilliseconds;
    }

    public static DateTime UnixTimeStampMillisecondsToDateTime(double a_unixTimeStamp)
    {
        return s_unixEpoch.AddMilliseconds(a_unixTimeStamp);
    }
}
