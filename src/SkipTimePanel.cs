/*
 * Lets the player skip a slot's timer with gems or a rewarded ad, or start the timer. ShowPanel
 * stores the slot index that UpdateUi reads from the per-slot arrays and that each button event
 * reports, so ShowPanel must run before UpdateUi. The start-timer button appears only when this
 * slot hasn't started and no slot has a running timer.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkipTimePanel : AbstractSpecialPackagePanel 
{
	[SerializeField]
	private TextMeshProUGUI m_timerText;

	[SerializeField]
	private TextMeshProUGUI m_gemsButtonText;

	[SerializeField]
	private TextMeshProUGUI m_watchAdButtonText;

	[SerializeField]
	private GameObject m_startTimerButton;

	[SerializeField]
	private ImageTintToggler m_rewardedAdTintToggler;

	[SerializeField]
	private Button m_rewardedAdButton;

	[SerializeField]
	private GameObject m_rewardedAdTextContainer;

	[SerializeField]
	private I2.Loc.LocalizedString m_skipTimeWithAdString;

	[SerializeField]
	private I2.Loc.LocalizedString m_waitForOtherString;

	public event Action<int> SkipWithGemsButtonPressed;
	public event Action<int> SkipWithRewardedAdPressed;
	public event Action<int> StartTimerPressed;

	public int CurrentSlotIndex { get; private set; }

	public void ShowPanel(int a_slotIndex)
	{
		gameObject.SetActive(true);

		CurrentSlotIndex = a_slotIndex;
	}

	public void HidePanel()
	{
		gameObject.SetActive(false);
	}

	public void UpdateUi(SpecialPackageUIDataItem a_uiDataItem, int a_minutesSkippedByAd)
	{
		var isNoSlotTimerRunning = GetStartTimerButtonActive(a_uiDataItem);
		var slotTimerStarted = a_uiDataItem.SlotTimerStarted[CurrentSlotIndex];

		m_timerText.text = a_uiDataItem.SlotTimeStrings[CurrentSlotIndex];
		m_gemsButtonText.text = a_uiDataItem.SlotGemSkipCosts[CurrentSlotIndex].ToString();
		// The minutes one ad skips are inserted into the localized format string.
		m_watchAdButtonText.text = string.Format((string)m_skipTimeWithAdString, a_minutesSkippedByAd);

		// The ad button works only after this slot's timer has started. Otherwise it is tinted and
		// its text hidden.
		SetRewardedAdButtonActive(a_uiDataItem.SlotTimerStarted[CurrentSlotIndex]);

		m_startTimerButton.SetActive(!slotTimerStarted && isNoSlotTimerRunning);
	}

	public void OnSkipWithGemsButtonPressed()
	{
		if (SkipWithGemsButtonPressed != null)
		{
			SkipWithGemsButtonPressed(CurrentSlotIndex);
		}
	}

	public void OnSkipWithRewardedAdPressed()
	{
		if (SkipWithRewardedAdPressed != null)
		{
			SkipWithRewardedAdPressed(CurrentSlotIndex);
		}
	}

	public void OnStartTimerPressed()
	{
		if (StartTimerPressed != null)
		{
			StartTimerPressed(CurrentSlotIndex);
		}
	}

	public void OnCloseButtonPressed()
	{
		Close(SpecialPackagePanel.SKIP_TIME);
	}

	private static bool GetStartTimerButtonActive(SpecialPackageUIDataItem a_uiDataItem)
	{
		// A slot counts as running when it has started and not finished, and SlotFinished must be
		// at least as long as SlotTimerStarted. Example: started {true,false} with finished
		// {false,false} returns false, and with finished {true,false} it returns true.
		for (int i = 0; i < a_uiDataItem.SlotTimerStarted.Length; i++)
		{
			if (a_uiDataItem.SlotTimerStarted[i] && !a_uiDataItem.SlotFinished[i])
			{
				return false;
			}
		}

		return true;
	}

	private void SetRewardedAdButtonActive(bool a_isActive)
	{
		m_rewardedAdButton.interactable = a_isActive;
		m_rewardedAdTintToggler.Tint(!a_isActive);
		m_rewardedAdTextContainer.SetActive(a_isActive);
	}
}
