/// <summary>
/// Text formats for the UI.
/// </summary>
public static class StringFormatUtil
{
    /// <summary>
    /// 90 gives "1:30".
    /// </summary>
    public static string SecondsToMinutes(int a_seconds)
    {
        return string.Format("{0}:{1:00}", a_seconds / 60, a_seconds % 60);
    }
}
