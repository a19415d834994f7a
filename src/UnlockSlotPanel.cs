/*
 * Popup for buying a locked slot with gems. SetSlotCost fills the price label, and SetSlotIndex
 * sets the index that the buy event reports.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnlockSlotPanel : AbstractSpecialPackagePanel 
{
	[SerializeField]
	private TextMeshProUGUI m_buyWithGemsButton;

	private int m_currentSlotIndex;

	public event Action<int> BuySlotWithGemsPressed;

	public void OnCloseButtonPressed()
	{
		Close(SpecialPackagePanel.UNLOCK_SLOT);
	}

	public void OnBuySlotWithGemsPressed()
	{
		if (BuySlotWithGemsPressed != null)
		{
			// Reports 0 if SetSlotIndex was never called.
			BuySlotWithGemsPressed(m_currentSlotIndex);
		}
	}

	public void SetSlotCost(string a_slotGemCost)
	{
		m_buyWithGemsButton.text = a_slotGemCost;
	}

	public void SetSlotIndex(int a_slotIndex)
	{
		m_currentSlotIndex = a_slotIndex;
	}
}
