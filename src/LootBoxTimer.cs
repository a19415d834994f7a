/*
 * Counts down a free loot box cooldown given in minutes, keeping the active flag and start time in
 * player data so the countdown resumes after a restart. The constructor resumes counting when
 * saved data says a timer is active. StartTimer stamps the current UTC time and saves. The owner
 * must call Update regularly: it recomputes elapsed time from the saved start, and when the limit
 * is reached it clears the flag, saves and raises TimeComplete.
 */
using System;

using PriraRen.Skeleton.Analytics;

using UnityEngine;

public class LootBoxTimer
{
    #region Member Variables
    private int m_challengeTimeSeconds;
    private GamePlayerService m_gamePlayerService;
    private bool m_counting;
    private int m_previousTimeSeconds;
    private string m_displayTime;
    #endregion

    #region Event Functions
    public event Action TimeComplete;
    #endregion

    #region Public Methods
    public LootBoxTimer(int a_challengeTimeMinutes, GamePlayerService a_gamePlayerService)
    {
        m_gamePlayerService = a_gamePlayerService;
        m_challengeTimeSeconds = a_challengeTimeMinutes * 60;

        // The text uses TimeSpan's default format; 30 minutes gives "00:30:00".
        m_displayTime = TimeSpan.FromSeconds(m_challengeTimeSeconds).ToString();

        ResetDisplayString();

        CheckComplete();
    }

    public void StartTimer()
    {
        ResetDisplayString();

        m_counting = true;
        m_gamePlayerService.Data.IsFreeLootboxActive = m_counting;
        m_gamePlayerService.Data.FreeLootboxStartTime = DateTime.UtcNow.ToFileTimeUtc();
        m_gamePlayerService.Save();
    }

    public void Update()
    {
        // We need to count down
        if (m_counting)
        {
            UpdateTime();
        }
    }

    public string GetFormattedTime()
    {
        return m_displayTime;
    }

    public bool IsActiveCounting()
    {
        return m_counting;
    }
    #endregion

    #region Private Methods
    private bool CheckComplete()
    {
        // The assignment inside the return copies the saved flag into m_counting and also returns
        // it.
        return m_counting = m_gamePlayerService.Data.IsFreeLootboxActive;
    }

    private void ResetDisplayString()
    {
        m_displayTime = TimeSpan.FromSeconds(m_challengeTimeSeconds).ToString();
    }

    private void UpdateTime()
    {
        // The start is stored as a UTC file time, and elapsed time comes from the wall clock, so
        // time that passes while the app is closed still counts.
        var timeElapsed = (DateTime.UtcNow - DateTime.FromFileTimeUtc(m_gamePlayerService.Data.FreeLootboxStartTime));
        int totalSecondsElapsed = (int)timeElapsed.TotalSeconds;

        // If the displayed time is different from the remaining time, update it
        if (m_previousTimeSeconds != totalSecondsElapsed)
        {
            m_previousTimeSeconds = totalSecondsElapsed;

            // Example: limit 1800 s and 75 s elapsed leave 1725 s, shown as "00:28:45".
            int seconds = (m_challengeTimeSeconds - (int)totalSecondsElapsed);
            m_displayTime = TimeSpan.FromSeconds(seconds).ToString();
        }

        // If we're out of time, stop counting and notify listeners
        if (totalSecondsElapsed >= m_challengeTimeSeconds)
        {
            m_counting = false;
            m_gamePlayerService.Data.IsFreeLootboxActive = m_counting;
            m_gamePlayerService.Save();

            ResetDisplayString();

            if (TimeComplete != null)
            {
                TimeComplete();
            }
        }
    }
    #endregion
}
