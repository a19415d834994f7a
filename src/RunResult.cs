/// <summary>
/// Run outcomes: three failures numbered zero to two, then WIN at three.
/// </summary>
public enum RunResult
{
    TIME_FAIL,
    PACKAGE_FAIL,
    CRASH_FAIL,
    WIN
}
