/*
 * Shows one loot-box shop card and reports when it is bought. Populate stores the item, fills
 * description, cost and icon, then shows the timer block for free boxes and the title block for
 * every other type, never both. UpdateTimerText, ToggleButton and ToggleWatchAnimation let outside
 * code adjust the card afterwards. OnBuyButton raises the shared static BuyPressed event with the
 * item last given to Populate.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LootBoxShopItemDisplay : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_titleText;

	[SerializeField]
	private TextMeshProUGUI m_descriptionText;

	[SerializeField]
	private TextMeshProUGUI m_buttonText;

	[SerializeField]
	private TextMeshProUGUI m_timerText;

	[SerializeField]
	private GameObject m_titleState;

	[SerializeField]
	private GameObject m_timerState;

	[SerializeField]
	private GameObject m_buyButton;

	[SerializeField]
	private GameObject m_watchIcon;

	[SerializeField]
	private Image m_itemImage;

	private ShopUIDataItem m_shopUIDataItem;

	
	/// <summary>
	/// Static, so one subscriber hears presses from every card of this type and tells them apart by
	/// the item passed.
	/// </summary>
	public static event Action<ShopUIDataItem> BuyPressed;
	
	public void Populate(ShopUIDataItem a_shopUIDataItem)
    {
		m_shopUIDataItem = a_shopUIDataItem;
		m_descriptionText.text = a_shopUIDataItem.Description;
		m_buttonText.text = a_shopUIDataItem.Cost;
		m_itemImage.sprite = a_shopUIDataItem.Icon;

		// Both blocks are hidden first so a card reused for another item type does not keep the
		// other block showing.
		m_titleState.SetActive(false);
		m_timerState.SetActive(false);		

		if (a_shopUIDataItem.ShopItemType == ShopItemType.BOXES_FREE)
        {
			m_timerState.SetActive(true);
        }
        else
        {
			m_titleState.SetActive(true);
			m_titleText.text = a_shopUIDataItem.Title;
		}		
	}

	public void UpdateTimerText(string a_formattedTime)
    {
		m_timerText.text = a_formattedTime;
	}

	public void ToggleButton(bool a_isActive)
	{
		m_buyButton.SetActive(a_isActive);
	}

	public void ToggleWatchAnimation(bool a_isActive)
	{
		m_watchIcon.SetActive(a_isActive);
	}

	public void OnBuyButton()
    {
		// If Populate was never called, subscribers receive null.
		if(BuyPressed != null)
        {
			BuyPressed(m_shopUIDataItem);
        }
    }
}
