/*
 * Offers the single gem pack that covers a gem shortfall, driven by the message service. Awake
 * looks up the service and subscribes Populate to the populate message, and OnDestroy removes that
 * subscription. Populate expects a_data[0] to be a List<ShopUIDataItem> and a_data[1] a boxed int.
 * It picks the first pack, in list order, whose GemsAmount reaches the required amount, then fills
 * the icon, description, optional banners and cost. Pressing the button closes the
 * insufficient-currency popup and then sends the buy message with the chosen item and the popup
 * origin.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughGemsPanelButtonDisplay : MonoBehaviour
{
	[SerializeField]
	private ShopItemValueDisplay m_cashValueDisplay;

	[SerializeField]
	private ShopItemValueDisplay m_bannerTitleDisplay;

	[SerializeField]
	private ShopItemValueDisplay m_bannerValueDisplay;

	[SerializeField]
	private TextMeshProUGUI m_descriptionText;

	[SerializeField]
	private Image m_itemImage;

	private ShopUIDataItem m_shopUIDataItem;

	private MessageService m_messageService;

	/// <summary>
	/// Public, and overwritten on every Populate call with the list carried by the message.
	/// </summary>
	public List<ShopUIDataItem> m_gemItemList = new List<ShopUIDataItem>();

	public event Action GemsButtonPressed;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_messageService.Subscribe("POPULATE_SINGLE_GEM_PURCHASE_BUTTON", Populate);
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("POPULATE_SINGLE_GEM_PURCHASE_BUTTON", Populate);
	}

	public void Populate(params object[] a_data)
    {
		// The offer opens the not-enough-gems popup it fills.
		GetComponentInChildren<NotEnoughGemsPanel>(true).gameObject.SetActive(true);
		// The casts throw if the message carries other types or fewer than two entries.
		m_gemItemList = (List<ShopUIDataItem>)a_data[0];
		int requiredAmount = (int)a_data[1];

		m_bannerTitleDisplay.gameObject.SetActive(false);
		m_bannerValueDisplay.gameObject.SetActive(false);


		ShopUIDataItem newShopUIDataItem = null;
		// List order decides the pick. For packs of 50, 200 and 500 gems and a need of 120, the
		// loop stops at 200.
		for (int i = 0; i < m_gemItemList.Count; i++)
        {
			if(m_gemItemList[i].GemsAmount >= requiredAmount)
            {
				newShopUIDataItem = m_gemItemList[i];
				break;
            }
        }
		
		// When no pack is big enough, the previous item, icon, description and cost stay as they
		// were, and only the banners have been hidden.
		if(newShopUIDataItem == null)
        {
			return;
        }

		m_shopUIDataItem = newShopUIDataItem;
		m_itemImage.sprite = m_shopUIDataItem.Icon;
		m_descriptionText.text = m_shopUIDataItem.Description;

		// A banner is shown only when its text is neither null nor empty.
		if(m_shopUIDataItem.BannerTitle != string.Empty && m_shopUIDataItem.BannerTitle != null)
        {
			m_bannerTitleDisplay.gameObject.SetActive(true);
			m_bannerTitleDisplay.SetTextField(m_shopUIDataItem.BannerTitle);
        }

		if (m_shopUIDataItem.BannerValue != string.Empty && m_shopUIDataItem.BannerValue != null)
		{
			m_bannerValueDisplay.gameObject.SetActive(true);
			m_bannerValueDisplay.SetTextField(m_shopUIDataItem.BannerValue);
		}

		m_cashValueDisplay.gameObject.SetActive(true);
		m_cashValueDisplay.SetTextField(m_shopUIDataItem.Cost);
	}

	public void OnGemsButtonPressed()
    {
		// The popup close is sent before the buy message.
		m_messageService.Send("CLOSE_INSUFFICIENT_CURRENCY_POPUP");
		m_messageService.Send("ON_SHOP_BUY_PRESSED",m_shopUIDataItem,Origin.POPUP);	
    }
}
