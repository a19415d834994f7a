using System;
using System.Collections.Generic;

/// <summary>
/// What the analytics helper keeps between launches.
/// </summary>
[Serializable]
public class AnalyticsHelperData
{
    /// <summary>
    /// Launches counted so far.
    /// </summary>
    public int m_sessionCount;

    /// <summary>
    /// Names of the one-off events already sent (onboarding steps).
    /// </summary>
    public List<string> m_eventTriggerRecords;

    /// <summary>
    /// True once the user properties have been given their first values.
    /// </summary>
    public bool m_initialisedUserProperties;
}
