/*
 * Writes the seven reward amounts of an offer into their labels as plain numbers: gold, gems and
 * five kinds of tokens. Zero values are not hidden. It keeps no state, and OfferItemDisplay calls
 * Populate when it fills its own card.
 */
using TMPro;
using UnityEngine;

public class OfferImageValuesDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_goldText;

    [SerializeField]
    private TextMeshProUGUI m_gemsText;

    [SerializeField]
    private TextMeshProUGUI m_engineText;

    [SerializeField]
    private TextMeshProUGUI m_handlingText;

    [SerializeField]
    private TextMeshProUGUI m_gripText;

    [SerializeField]
    private TextMeshProUGUI m_suspensionText;

    [SerializeField]
    private TextMeshProUGUI m_boostersText;

    public void Populate(ShopUIDataItem a_shopUIDataItem)
    {
        // A zero amount still shows as "0" rather than hiding the label.
        m_goldText.text = a_shopUIDataItem.GoldAmount.ToString();
        m_gemsText.text = a_shopUIDataItem.GemsAmount.ToString();
        m_engineText.text = a_shopUIDataItem.EngineTokenAmount.ToString();
        m_handlingText.text = a_shopUIDataItem.HandlingTokenAmount.ToString();
        m_gripText.text = a_shopUIDataItem.GripTokenAmount.ToString();
        m_suspensionText.text = a_shopUIDataItem.SuspensionTokenAmount.ToString();
        m_boostersText.text = a_shopUIDataItem.BoostersTokenAmount.ToString();
    }
}
