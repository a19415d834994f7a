using System;
using UnityEngine;

/// <summary>
/// Counts down from DurationSeconds while running, raising OnTick each time the time left crosses
/// a multiple of TickFrequencySeconds and OnComplete when it reaches zero.
/// </summary>
public class Timer : MonoBehaviour
{
    public event Action OnTick;
    public event Action OnComplete;

    public float DurationSeconds;
    public float TickFrequencySeconds = 1f;

    public float CurrentTimeSeconds { get; private set; }
    public bool IsRunning { get; private set; }

    /// <summary>
    /// Resumes from the time left; a finished (or never reset) timer starts again from
    /// DurationSeconds.
    /// </summary>
    public void Begin()
    {
        if (CurrentTimeSeconds <= 0f)
        {
            Reset();
        }

        IsRunning = true;
    }

    public void Pause()
    {
        IsRunning = false;
    }

    /// <summary>
    /// Sets the time left back to DurationSeconds; it does not start or stop the timer.
    /// </summary>
    public void Reset()
    {
        CurrentTimeSeconds = DurationSeconds;
    }

    private void Update()
    {
        if (!IsRunning)
        {
            return;
        }

        float temp_previousTimeSeconds = CurrentTimeSeconds;
        CurrentTimeSeconds = Mathf.Max(0f, CurrentTimeSeconds - Time.deltaTime);

        // With a 1 second frequency, going from 2.01 to 1.99 ticks once; the last tick comes at 0.
        if (Mathf.Ceil(CurrentTimeSeconds / TickFrequencySeconds) != Mathf.Ceil(temp_previousTimeSeconds / TickFrequencySeconds) && OnTick != null)
        {
            OnTick();
        }

        if (CurrentTimeSeconds <= 0f)
        {
            IsRunning = false;
            if (OnComplete != null)
            {
                OnComplete();
            }
        }
    }
}
