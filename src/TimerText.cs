/*
 * Each frame shows the Timer's remaining time as minutes and two-digit seconds. At
 * TimeWarningSeconds or less it pulses between two warning colours; otherwise it uses NormalColor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerText : MonoBehaviour
{
    [Header("Settings")]
    public Color NormalColor;
    public Color WarningColorA;
    public Color WarningColorB;
    [Range(0f, 20f)]
    public int TimeWarningSeconds;
    [Range(1f, 30f)]
    public float WarningPulseSpeed;

    [Header("References")]
    public Timer Timer;
    public Text TimeText;

    private void Update()
    {
        var timeSpan = TimeSpan.FromSeconds(Timer.CurrentTimeSeconds);
        // TimeSpan.Minutes drops whole hours, so 3725 seconds shows as 2:05.
        TimeText.text = string.Format("{0:D1}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);

        var isWarningTime = Timer.CurrentTimeSeconds <= TimeWarningSeconds;

        if (isWarningTime)
        {
            // Sine runs from −1 to 1 and Color.Lerp clamps to 0 to 1, so the text holds
            // WarningColorA for half of each period and moves to B and back in the other half.
            var alpha = Mathf.Sin(Time.time * WarningPulseSpeed);
            TimeText.color = Color.Lerp(WarningColorA, WarningColorB, alpha);
        }
        else
        {
            TimeText.color = NormalColor;
        }
    }
}
