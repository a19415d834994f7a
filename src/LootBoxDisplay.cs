/*
 * Shows a loot box slot in one of five LockState visuals, plus a highlight and a timer text.
 * SwitchState hides all five and activates the one that matches. SetTimerText writes only into the
 * timer of whichever timed visual is active.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LootBoxDisplay : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_timerText;

	[SerializeField]
	private TextMeshProUGUI m_timerTextCountDown;

	[SerializeField]
	private GameObject m_notReadyState;

	[SerializeField]
	private GameObject m_readyState;

	[SerializeField]
	private GameObject m_waitingState;

	[SerializeField]
	private GameObject m_lockedState;

	[SerializeField]
	private GameObject m_emptyState;

	[SerializeField]
	private GameObject m_highlight;

	/// <summary>
	/// Last applied state. It is meaningful only once m_hasState is true, because the field's
	/// default could equal a real state.
	/// </summary>
	private LockState m_currentState;

	private bool m_hasState;

	public void Populate()
	{
	}

	public void SetTimerText(string a_timerText)
	{
		// If neither the not-ready visual nor the waiting visual is active, the text is dropped,
		// so SwitchState must run first.
		if(m_notReadyState.activeSelf)
			m_timerText.text = a_timerText;

		if (m_waitingState.activeSelf)
			m_timerTextCountDown.text = a_timerText;
	}

	public void SwitchState(LockState a_lockstate)
	{
		// Repeated calls with the same state do nothing. The first call always applies its state.
		if (m_hasState && m_currentState == a_lockstate)
		{
			return;
		}

		m_lockedState.SetActive(false);
		m_readyState.SetActive(false);
		m_notReadyState.SetActive(false);
		m_emptyState.SetActive(false);
		m_waitingState.SetActive(false);

		switch (a_lockstate)
		{
			case LockState.LOCKED:
				m_lockedState.SetActive(true);
				break;

			case LockState.UNLOCKED:
				m_emptyState.SetActive(true);
				break;

			case LockState.WAITING:
				m_waitingState.SetActive(true);
				break;

			case LockState.AVAILABLE:
				m_readyState.SetActive(true);
				break;

			case LockState.UNAVAILABLE:
				m_notReadyState.SetActive(true);
				break;

			default:
				// Unknown values throw after all visuals are already hidden, and the stored state
				// is left unchanged.
				throw new ArgumentOutOfRangeException("a_lockstate", a_lockstate, null);
		}

		m_currentState = a_lockstate;
		m_hasState = true;
	}

	public void SetHighlight(bool a_show)
	{
		m_highlight.SetActive(a_show);
	}
}
