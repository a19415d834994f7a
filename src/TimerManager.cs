/*
 * Broadcasts UPDATE_TIMERS with the current UTC time about once per second, whenever the clock's
 * second differs from the one seen on the previous frame.
 */
using UnityEngine;
using System;

public class TimerManager : MonoBehaviour
{
    private GameBalanceService m_gameBalanceService = null;
    private GamePlayerService m_gamePlayerService = null;
    private GameConfigService m_gameConfigService = null;
    private MessageService m_messageService = null;

    private int m_previousTimeSeconds = 0;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
    }

    private void Update()
    {
        DateTime time = DateTime.UtcNow;

        // Only the 0–59 second field is compared: frames at 12:00:05.2 and 12:00:05.9 send
        // nothing, and the first frame at 12:00:06 sends. Because the stored value starts at 0, a
        // start during second 0 waits for the next second.
        int secondsNow = time.Second;

        if(secondsNow == m_previousTimeSeconds)
        {
            return;
        }

        m_previousTimeSeconds = secondsNow;

        m_messageService.Send("UPDATE_TIMERS", DateTime.UtcNow);
    }
}
