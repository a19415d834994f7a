using System;
using UnityEngine;

/// <summary>
/// The app's settings for the services it joins (the ad network's ids).
/// </summary>
public class GlobalAppSettings : ScriptableObject
{
    [Serializable]
    public class FyberSettings
    {
        public string m_androidFyberAppID;
        public string m_androidFyberSecurityToken;
    }

    public FyberSettings fyber;
}
