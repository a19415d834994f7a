/*
 * Shows a lost-package button in one of three LockState visuals, with amount and time texts. When
 * clicked, it reports the last state it was set to so listeners can act on that state.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LostPackageDisplay : MonoBehaviour
{
	[SerializeField]
	private GameObject m_notReadyState;

	[SerializeField]
	private GameObject m_readyState;

	[SerializeField]
	private GameObject m_lockedState;

	[SerializeField]
	private Image m_background;

	[SerializeField]
	private TextMeshProUGUI m_droppedPackageAmountText;

	[SerializeField]
	private TextMeshProUGUI m_timeText;

	private LockState m_lockState;

	public event Action<LockState> LostPackagePressed;

	public void PopulateAmount(string a_text)
	{
		m_droppedPackageAmountText.text = a_text;
	}

	public void UpdateLostPackageTime(string a_formattedTime)
	{
		m_timeText.text = a_formattedTime;
	}

	public void SwitchState(LockState a_lockstate)
	{
		m_lockState = a_lockstate;

		// The background is re-enabled first so only UNAVAILABLE hides it. WAITING or any other
		// state leaves all three visuals hidden with the background on.
		m_background.enabled = true;
		m_notReadyState.SetActive(false);
		m_readyState.SetActive(false);
		m_lockedState.SetActive(false);

		switch (a_lockstate)
		{
			case LockState.LOCKED:
				m_lockedState.SetActive(true);
				break;

			case LockState.UNLOCKED:
				m_notReadyState.SetActive(true);
				break;

			case LockState.AVAILABLE:
				m_readyState.SetActive(true);
				break;
			case LockState.UNAVAILABLE:
				m_background.enabled = false;
				break;
		}
	}

	public void OnClicked()
	{
		if(LostPackagePressed != null)
		{
			// Passes the state from the last SwitchState call. Before any call, this is
			// LockState's default value.
			LostPackagePressed(m_lockState);
		}
	}
}
