/*
 * Shows one general shop card whose price area depends on the item type. Populate first hides
 * every optional block, then fills icon and description and shows each banner only when its text
 * is non-empty. It then picks the price block by type: watch-ad for free boxes, gem price for loot
 * boxes and coin packs, and cash price for gem packs, remove-ads and VIP pass. Remove-ads and VIP
 * pass also reshape the layout. UpdateTimer swaps the watch-ad block for a countdown, and
 * OnBuyButton raises the static BuyPressed event with the stored item.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemDisplay : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_descriptionText;

	[SerializeField]
	private Image m_itemImage;

	[SerializeField]
	private ShopItemValueDisplay m_bannerTitleDisplay;

	[SerializeField]
	private ShopItemValueDisplay m_bannerValueDisplay;

	[SerializeField]
	private ShopItemValueDisplay m_cashValueDisplay;

	[SerializeField]
	private ShopItemValueDisplay m_gemValueDisplay;

	[SerializeField]
	private ShopItemValueDisplay m_timerValueDisplay;

	[SerializeField]
	private ShopItemValueDisplay m_watchAdDisplay;

	[SerializeField]
	private GameObject m_godRay;

	private ShopUIDataItem m_shopUIDataItem;

	public static event Action<ShopUIDataItem> BuyPressed;

	public void Populate(ShopUIDataItem a_shopUIDataItem)
	{
		// Resetting first lets a card be repopulated with another item without stale blocks
		// staying visible.
		HideVariations();
		m_shopUIDataItem = a_shopUIDataItem;
		m_itemImage.sprite = a_shopUIDataItem.Icon;
		m_descriptionText.text = a_shopUIDataItem.Description;

		if (a_shopUIDataItem.BannerTitle != string.Empty && a_shopUIDataItem.BannerTitle != null)
		{
			m_bannerTitleDisplay.gameObject.SetActive(true);
			m_bannerTitleDisplay.SetTextField(a_shopUIDataItem.BannerTitle);
		}

		if (a_shopUIDataItem.BannerValue != string.Empty && a_shopUIDataItem.BannerValue != null)
		{
			m_bannerValueDisplay.gameObject.SetActive(true);
			m_bannerValueDisplay.SetTextField(a_shopUIDataItem.BannerValue);
		}

		// Any other ShopItemType value leaves no price block shown.
		switch (a_shopUIDataItem.ShopItemType)
		{
			case ShopItemType.BOXES_FREE:
				m_watchAdDisplay.gameObject.SetActive(true);
				break;
			case ShopItemType.BOXES_LOOT:
				m_gemValueDisplay.gameObject.SetActive(true);
				m_gemValueDisplay.SetTextField(a_shopUIDataItem.Cost);
				break;
			case ShopItemType.IAP_GEMS:
				m_cashValueDisplay.gameObject.SetActive(true);
				m_cashValueDisplay.SetTextField(a_shopUIDataItem.Cost);
				break;
			// Coin packs are priced in gems, so they share the gem display with loot boxes.
			case ShopItemType.IAP_COINS:
				m_gemValueDisplay.gameObject.SetActive(true);
				m_gemValueDisplay.SetTextField(a_shopUIDataItem.Cost);
				break;
			case ShopItemType.REMOVE_ADS:
				m_cashValueDisplay.gameObject.SetActive(true);
				m_cashValueDisplay.SetTextField(a_shopUIDataItem.Cost);
				RemoveAdsAdjustments();
				break;
			case ShopItemType.VIP_PASS:
				m_cashValueDisplay.gameObject.SetActive(true);
				m_cashValueDisplay.SetTextField(a_shopUIDataItem.Cost);
				VIPPassAdjustments();
				break;
		}
	}

	/// <summary>
	/// HideVariations does not undo these changes, so a card reshaped for remove-ads keeps this
	/// size, position, spacing and hidden god ray if it is later populated with another type.
	/// </summary>
	private void RemoveAdsAdjustments()
	{
		Vector2 newDescriptionTextSize = new Vector2(315, 85);
		Vector2 newDescriptionPosition = new Vector2(-5, -105);
		m_descriptionText.rectTransform.sizeDelta = newDescriptionTextSize;
		m_descriptionText.rectTransform.anchoredPosition = newDescriptionPosition;
		m_descriptionText.lineSpacing = 20;
		m_godRay.SetActive(false);
	}

	private void VIPPassAdjustments()
	{
		// Not reset by HideVariations either. The cash display's background image stays disabled
		// after a VIP pass has been shown.
		m_itemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(348, 472);
		m_itemImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		m_cashValueDisplay.GetComponent<Image>().enabled = false;
		m_descriptionText.rectTransform.anchoredPosition = new Vector2(0, -77);
		m_descriptionText.lineSpacing = 60;
	}

	public void OnBuyButton()
	{
		if (BuyPressed != null)
		{
			BuyPressed(m_shopUIDataItem);
		}
	}

	/// <summary>
	/// While counting, the countdown replaces the watch-ad block. Otherwise the watch-ad block
	/// returns and the timer hides, though its text is still set.
	/// </summary>
	public void UpdateTimer(bool a_isActiveCounting, string a_value)
    {
		m_watchAdDisplay.gameObject.SetActive(!a_isActiveCounting);
		m_timerValueDisplay.gameObject.SetActive(a_isActiveCounting);
		m_timerValueDisplay.SetTextField(a_value);
	}

	private void HideVariations()
    {
		m_bannerTitleDisplay.gameObject.SetActive(false);
		m_bannerValueDisplay.gameObject.SetActive(false);
		m_cashValueDisplay.gameObject.SetActive(false);
		m_gemValueDisplay.gameObject.SetActive(false);
		m_timerValueDisplay.gameObject.SetActive(false);
		m_watchAdDisplay.gameObject.SetActive(false);
	}
}
