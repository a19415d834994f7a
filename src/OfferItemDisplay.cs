/*
 * Shows one special-offer card. Populate stores the item, fills title, price and icon, shows the
 * discount banner only for a non-empty discount, and passes the same item to the embedded
 * OfferImageValuesDisplay for the reward amounts. OnBuyButton raises the static BuyPressed event,
 * shared by all offer cards, with the item last populated.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OfferItemDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_titleText;

    [SerializeField]
    private TextMeshProUGUI m_priceText;

    [SerializeField]
    private TextMeshProUGUI m_discountText;

    [SerializeField]
    private GameObject m_bannnerObject;

    [SerializeField]
    private Image m_itemImage;

    [SerializeField]
    private OfferImageValuesDisplay m_offerValues;

    private ShopUIDataItem m_shopUIDataItem;

    /// <summary>
    /// Static, so a single subscriber receives presses from every offer card.
    /// </summary>
    public static event Action<ShopUIDataItem> BuyPressed;

    public void Populate(ShopUIDataItem a_shopUIDataItem)
    {
        m_shopUIDataItem = a_shopUIDataItem;
        m_titleText.text = a_shopUIDataItem.Title;
        m_priceText.text = a_shopUIDataItem.Cost;
        m_itemImage.sprite = a_shopUIDataItem.Icon;
        // The banner is switched on or off here, so a reused card matches the current offer.
        if (!string.IsNullOrEmpty(a_shopUIDataItem.Discount))
        {
            m_discountText.text = a_shopUIDataItem.Discount;
            m_bannnerObject.SetActive(true);
        }
        else
        {
            m_discountText.text = string.Empty;
            m_bannnerObject.SetActive(false);
        }

        m_offerValues.Populate(a_shopUIDataItem);
    }

    public void OnBuyButton()
    {
        // Subscribers get null if the button is pressed before Populate.
        if (BuyPressed != null)
        {
            BuyPressed(m_shopUIDataItem);
        }
    }
}
