using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Popup offering gems for purchase when the player cannot pay a gem cost.
/// </summary>
public class NotEnoughGemsPanel : AbstractSpecialPackagePanel 
{
	[SerializeField]
	private TextMeshProUGUI m_gemAmountText;

	[SerializeField]
	private TextMeshProUGUI m_gemIAPButtonText;

	private int m_currentSlotIndex;

	public event Action<int> BuyGemsButtonPressed;

	public void OnCloseButtonPressed()
	{
		Close(SpecialPackagePanel.NOT_ENOUGH_GEMS);
	}

	public void SetTextFields(string a_gemAmount, string a_gemPrice)
	{
		m_gemAmountText.text = a_gemAmount;
		m_gemIAPButtonText.text = a_gemPrice;
	}

	public void SetSlotIndex(int a_slotIndex)
	{
		m_currentSlotIndex = a_slotIndex;
	}

	/// <summary>
	/// Passes on the slot that needed the gems, as set by SetSlotIndex, so the caller can go on
	/// with it.
	/// </summary>
	public void PressBuyGemsButton()
	{
		if (BuyGemsButtonPressed != null)
		{
			BuyGemsButtonPressed(m_currentSlotIndex);
		}
	}
}
