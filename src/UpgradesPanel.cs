/*
 * Shows one UpgradeUIDataItem on the upgrade page. SetItems stores the item, hands its token and
 * gold figures to the progress display and shows the level-up button only when the item says the
 * upgrade is ready. OnUpgradePressed sends back the item stored by the last SetItems, so SetItems
 * has to run first or listeners get null.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vehicle upgrade page: token and gold progress toward the next level, the level-up button
/// (shown only when the upgrade is affordable) and the gem price of a mechanics toolbox.
/// </summary>
public class UpgradesPanel : MonoBehaviour
{
    [SerializeField] private UpgradeProgressDisplay m_upgradeProgressDisplay;
    [SerializeField] private GameObject m_upgradeButton;
    [SerializeField] private Image m_upgradeButtonImage;
    [SerializeField] private TextMeshProUGUI m_topButtonText;
    [SerializeField] private TextMeshProUGUI m_bottomButtonText;
    [SerializeField] private GameObject m_gemLootBox;
    [SerializeField] private TextMeshProUGUI m_lootGemCostText;

    /// <summary>
    /// The item from the last SetItems, null until then; kept for the purchase event.
    /// </summary>
    private UpgradeUIDataItem m_upgradeUIDataItem;

    public event Action<UpgradeUIDataItem> PurchaseUpgrade;

    public void SetItems(UpgradeUIDataItem a_upgradeUIDataItem, bool a_isGemLootBoxActive)
    {
        m_upgradeUIDataItem = a_upgradeUIDataItem;
        // The display is also given the whole item, besides the token and gold figures passed in
        // the next two calls.
        m_upgradeProgressDisplay.UpgradeUIDataItem = a_upgradeUIDataItem;
        m_upgradeProgressDisplay.PopulateItems(a_upgradeUIDataItem.TokenCostPerType, a_upgradeUIDataItem.TokensOwned);
        m_upgradeProgressDisplay.ForceGoldBarFill(a_upgradeUIDataItem.GoldOwned, a_upgradeUIDataItem.GoldCost);

        m_upgradeButton.SetActive(a_upgradeUIDataItem.IsUpgradeReady);
        m_upgradeButtonImage.sprite = a_upgradeUIDataItem.ButtonSprite;
        m_topButtonText.text = a_upgradeUIDataItem.TopButtonText;
        m_bottomButtonText.text = a_upgradeUIDataItem.BottomButtonText;

        // The gem price is written even when the gem loot box is hidden, so it is current whenever
        // the box is shown.
        m_gemLootBox.SetActive(a_isGemLootBoxActive);
        m_lootGemCostText.text = a_upgradeUIDataItem.LootGemCost.ToString();
    }

    public void OnUpgradePressed()
    {
        // With no PurchaseUpgrade listener the press does nothing.
        if (PurchaseUpgrade != null)
        {
            PurchaseUpgrade(m_upgradeUIDataItem);
        }
    }
}
