/*
 * Popup offering gems when currency runs short. It closes through the base Close when its button
 * is pressed or when the CLOSE_INSUFFICIENT_CURRENCY_POPUP message arrives. Its buy button reports
 * the slot index stored by SetSlotIndex.
 */
using System;
using TMPro;
using UnityEngine;

public class NotEnoughGemsPanel : AbstractSpecialPackagePanel 
{
	[SerializeField]
	private TextMeshProUGUI m_gemAmountText;

	[SerializeField]
	private TextMeshProUGUI m_gemIAPButtonText;

	private int m_currentSlotIndex;

	private MessageService m_messageService;

	public event Action<int> BuyGemsButtonPressed;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		// The subscription is made in Awake and released in OnDestroy, so the message closes the
		// panel even while it is inactive.
		m_messageService.Subscribe("CLOSE_INSUFFICIENT_CURRENCY_POPUP", CloseHandler);
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("CLOSE_INSUFFICIENT_CURRENCY_POPUP", CloseHandler);
	}

	public void OnCloseButtonPressed()
	{
		Close(SpecialPackagePanel.NOT_ENOUGH_GEMS);
	}

	/// <summary>
	/// The gem pack was tapped: the offer closes as its close button closes it.
	/// </summary>
	private void CloseHandler(params object[] a_data)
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
		// The value stays 0 until this is called.
		m_currentSlotIndex = a_slotIndex;
	}

	public void PressBuyGemsButton()
	{
		if (BuyGemsButtonPressed != null)
		{
			BuyGemsButtonPressed(m_currentSlotIndex);
		}
	}
}
