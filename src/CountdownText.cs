/*
 * Drives a countdown label from an assigned Timer. Each frame it shows the seconds left rounded
 * up, and eases scale back to one and colour to opaque white by a curve sampled over each tick.
 * OnTickHandler clears the text, makes it transparent and doubles the scale, so each number pops
 * in from large and invisible. OnCompleteHandler shows the completion text at normal size. Nothing
 * happens until CountdownTimer is set.
 */
using UnityEngine;
using TMPro;

public class CountdownText : MonoBehaviour
{
  [Header("Settings")]
  public float ShakeAmount;
  public AnimationCurve AnimationCurve;

	[Header("References")]
  public TextMeshProUGUI m_timerText;

  private Timer m_countdownTimer;

  public Timer CountdownTimer
  {
    set
    {
      m_countdownTimer = value;
    }
  }

  public void OnTickHandler()
  {
    m_timerText.text = string.Empty;
    m_timerText.color = new Color(1f, 1f, 1f, 0f);
    transform.localScale = Vector3.one * 2f;
  }

  public void OnCompleteHandler()
  {
    m_timerText.text = GameConstants.TXT_COUNTDOWNCOMPLETE;
    m_timerText.color = Color.white;
    transform.localScale = Vector3.one;
  }

  private void Update()
  {
    if (m_countdownTimer == null)
    {
      return;
    }

    // With 2.3 seconds left this gives ceil 3 minus 2.3 = 0.7, the time since the value fell below
    // 3 when counting down. Dividing by TickFrequencySeconds (1 gives 0.7) makes the curve input.
    var ticksSince = Mathf.Ceil(m_countdownTimer.CurrentTimeSeconds) - m_countdownTimer.CurrentTimeSeconds;
    var normalizedTime = ticksSince / m_countdownTimer.TickFrequencySeconds;
    var timerDrivenValue = AnimationCurve.Evaluate(normalizedTime);

    if (m_countdownTimer.IsRunning)
    {
      m_timerText.text = Mathf.CeilToInt(m_countdownTimer.CurrentTimeSeconds).ToString();
      // Lerping from the current value each frame means the approach also speeds up with frame
      // rate, not only with the curve.
      transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, timerDrivenValue);
      m_timerText.color = Color.Lerp(m_timerText.color, Color.white, timerDrivenValue);
    }
    else
    {
      // Once the timer stops, alpha fades toward zero at a rate of four times the frame time.
      m_timerText.color = Color.Lerp(m_timerText.color, new Color(1f, 1f, 1f, 0f), Time.deltaTime * 4f);
    }
  }
}
