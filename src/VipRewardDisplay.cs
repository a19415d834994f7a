using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward of a VIP track level: its icon and amount, and a claim button shown only while it
/// can be claimed and is not yet claimed. A level without this reward hides it.
/// </summary>
public class VipRewardDisplay : MonoBehaviour
{
    [SerializeField] private Image m_icon;
    [SerializeField] private TextMeshProUGUI m_amountText;
    [SerializeField] private GameObject m_claimButton;
    [SerializeField] private GameObject m_claimedMark;

    private VipRewardUIDataItem m_dataItem;

    public event Action<VipRewardUIDataItem.RewardItem> ClaimPressed;

    public void Populate(VipRewardUIDataItem a_dataItem, bool a_isClaimable)
    {
        m_dataItem = a_dataItem;
        gameObject.SetActive(a_dataItem != null);

        if (a_dataItem != null)
        {
            VipRewardUIDataItem.RewardItem temp_rewardItem = a_dataItem.RewardItems[0];
            m_icon.sprite = temp_rewardItem.IconImages.Count > 0 ? temp_rewardItem.IconImages[0] : null;
            m_amountText.text = temp_rewardItem.Amount.ToString();
            UpdateClaimState(a_isClaimable);
        }
    }

    /// <summary>
    /// Claims every unclaimed reward item of the level.
    /// </summary>
    public void OnClaimPressed()
    {
        foreach (VipRewardUIDataItem.RewardItem temp_rewardItem in m_dataItem.RewardItems)
        {
            if (!temp_rewardItem.IsClaimed && ClaimPressed != null)
            {
                temp_rewardItem.IsClaimed = true;
                ClaimPressed(temp_rewardItem);
            }
        }

        UpdateClaimState(false);
    }

    private void UpdateClaimState(bool a_isClaimable)
    {
        bool temp_isClaimed = m_dataItem.RewardItems.TrueForAll(a_rewardItem => a_rewardItem.IsClaimed);
        m_claimedMark.SetActive(temp_isClaimed);
        m_claimButton.SetActive(a_isClaimable && !temp_isClaimed);
    }
}
