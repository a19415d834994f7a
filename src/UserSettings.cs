using UnityEngine;

using System;


/// <summary>
/// Class that stores user settings
/// </summary>
[System.Serializable]
public class UserSettings
{
    /// <summary>
    /// Mute flags, saved as part of GamePlayerData.
    /// </summary>
    public bool IsSFXMute;
    public bool IsMusicMute;
}
