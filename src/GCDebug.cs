using UnityEngine;

/// <summary>
/// The game's log calls, handed to Unity's console.
/// </summary>
public static class GCDebug
{
    public static void Log(object a_message)
    {
        Debug.Log(a_message);
    }

    public static void LogWarning(object a_message)
    {
        Debug.LogWarning(a_message);
    }

    public static void LogError(object a_message)
    {
        Debug.LogError(a_message);
    }
}
