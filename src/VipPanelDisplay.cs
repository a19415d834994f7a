using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The VIP reward track: a map section for each level, the VIP pass button (shown until the pass
/// is owned) and the home button.
/// </summary>
public class VipPanelDisplay : MonoBehaviour
{
    [SerializeField] private VipMapSection m_mapSectionPrefab;
    [SerializeField] private Transform m_mapSectionContainer;
    [SerializeField] private GameObject m_vipButton;
    [SerializeField] private GameObject m_homeButton;

    private readonly List<VipMapSection> m_mapSections = new List<VipMapSection>();

    public event Action<VipRewardUIDataItem.RewardItem> ClaimPressed;
    public event Action VipPressed;
    public event Action HomePressed;

    public List<VipMapSection> MapSections
    {
        get { return m_mapSections; }
    }

    /// <summary>
    /// Makes a section for each level from 1 to LevelCount, then fills them.
    /// </summary>
    public void Populate(VipRewardUIDataContainer a_container)
    {
        for (int i = 0; i < a_container.LevelCount; i++)
        {
            VipMapSection temp_section = Instantiate(m_mapSectionPrefab, m_mapSectionContainer);
            foreach (VipRewardDisplay temp_reward in temp_section.GetComponentsInChildren<VipRewardDisplay>(true))
            {
                temp_reward.ClaimPressed += OnClaimPressed;
            }
            m_mapSections.Add(temp_section);
        }

        Repopulate(a_container, m_mapSections);
    }

    /// <summary>
    /// The section at index i shows level i + 1.
    /// </summary>
    public void Repopulate(VipRewardUIDataContainer a_container, List<VipMapSection> a_mapSections)
    {
        for (int i = 0; i < a_mapSections.Count; i++)
        {
            a_mapSections[i].Populate(i + 1, a_container);
        }
    }

    /// <summary>
    /// The pass button goes once the pass is owned; coming from a level-up puts the home button
    /// first, so carrying on is the first choice.
    /// </summary>
    public void ReorderButtons(bool a_vipOwned, bool a_originLevelUp)
    {
        m_vipButton.SetActive(!a_vipOwned);

        if (a_originLevelUp)
        {
            m_homeButton.transform.SetSiblingIndex(0);
        }
        else
        {
            m_homeButton.transform.SetAsLastSibling();
        }
    }

    public void OnVipPressed()
    {
        if (VipPressed != null)
        {
            VipPressed();
        }
    }

    public void OnHomePressed()
    {
        if (HomePressed != null)
        {
            HomePressed();
        }
    }

    private void OnClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItem)
    {
        if (ClaimPressed != null)
        {
            ClaimPressed(a_rewardItem);
        }
    }
}
