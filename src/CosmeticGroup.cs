/*
 * Groups a set of cosmetic item displays with one bonus item and relays their presses upward.
 * While enabled, it listens to every regular display and the bonus item, forwarding item presses
 * through CosmeticItemPressed and unlock taps through TapToUnlockPressed. After forwarding an
 * unlock tap it plays the bonus unlock animation. Callers switch the bonus panel between progress
 * and completed text, and reach the title, container, locked overlay and animation helper through
 * its properties.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CosmeticGroup : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_title;
    [SerializeField] private Transform m_container;
    [SerializeField] private Transform m_grid;
    [SerializeField] private Image m_beanImage;

    [SerializeField] [Header("Bonus Cosmetic Text")]
    private TextMeshProUGUI m_cosmeticPanelProgressText;

    [SerializeField] private TextMeshProUGUI m_cosmeticPanelCompleteText;

    [SerializeField] [Header("Cosmetic Items")]
    private BonusCosmeticItemDisplay m_bonusCosmeticItem;

    [SerializeField] private List<CosmeticItemDisplay> m_cosmeticItemDisplays;

    [SerializeField] [Header("Locked Items")]
    private GameObject m_lockedContainer;

    [SerializeField] private TextMeshProUGUI m_lockedLevelText;
    [SerializeField] private BonusCosmeticsAnimationHelper m_bonusCosmeticAnimationHelper;

    public BonusCosmeticItemDisplay BonusCosmeticItem
    {
        get { return m_bonusCosmeticItem; }
    }

    public GameObject LockedContainer
    {
        get { return m_lockedContainer; }
    }

    public TextMeshProUGUI CosmeticPanelProgressText
    {
        get { return m_cosmeticPanelProgressText; }
        set { m_cosmeticPanelProgressText = value; }
    }

    public TextMeshProUGUI CosmeticPanelCompleteText
    {
        get { return m_cosmeticPanelCompleteText; }
        set { m_cosmeticPanelCompleteText = value; }
    }

    public TextMeshProUGUI LockedLevelText
    {
        get { return m_lockedLevelText; }
        set { m_lockedLevelText = value; }
    }

    public Image BeanImage
    {
        get { return m_beanImage; }
        set { m_beanImage = value; }
    }

    public BonusCosmeticsAnimationHelper BonusCosmeticAnimationHelper
    {
        get { return m_bonusCosmeticAnimationHelper; }
        set { m_bonusCosmeticAnimationHelper = value; }
    }

    public TextMeshProUGUI Title
    {
        get { return m_title; }
        set { m_title = value; }
    }

    public Transform Container
    {
        get { return m_container; }
        set { m_container = value; }
    }

    public event Action<CosmeticsUIDataItem> CosmeticItemPressed;
    public event Action<Tuple<CosmeticType, Rarity>, string> TapToUnlockPressed;

    /// <summary>
    /// Each subscription is matched by a removal in OnDisable, so disabling and re-enabling the
    /// group never attaches a handler twice.
    /// </summary>
    private void OnEnable()
    {
        m_cosmeticItemDisplays.ForEach(button => { button.CosmeticPressed += OnCosmeticPressed; });
        m_bonusCosmeticItem.CosmeticPressed += OnCosmeticPressed;
        m_bonusCosmeticItem.TapToUnlock += OnTapToUnlockPressed;
    }

    private void OnDisable()
    {
        m_cosmeticItemDisplays.ForEach(button => { button.CosmeticPressed -= OnCosmeticPressed; });
        m_bonusCosmeticItem.CosmeticPressed -= OnCosmeticPressed;
        m_bonusCosmeticItem.TapToUnlock -= OnTapToUnlockPressed;
    }

    /// <summary>
    /// Shows only the completed text and turns the bean image on; ShowProgressCosmetics is its
    /// exact opposite, so one of the two texts is visible after either call.
    /// </summary>
    public void ShowCompletedCosmetics(string a_text)
    {
        m_cosmeticPanelCompleteText.gameObject.SetActive(true);
        m_cosmeticPanelProgressText.gameObject.SetActive(false);
        m_cosmeticPanelCompleteText.text = a_text;
        m_beanImage.enabled = true;
    }

    public void ShowProgressCosmetics(string a_text)
    {
        m_cosmeticPanelCompleteText.gameObject.SetActive(false);
        m_cosmeticPanelProgressText.gameObject.SetActive(true);
        m_cosmeticPanelProgressText.text = a_text;
        m_beanImage.enabled = false;
    }

    /// <summary>
    /// A press with no subscriber is dropped.
    /// </summary>
    private void OnCosmeticPressed(CosmeticsUIDataItem a_cosmeticsUIDataItem)
    {
        if (CosmeticItemPressed != null)
        {
            CosmeticItemPressed(a_cosmeticsUIDataItem);
        }
    }

    /// <summary>
    /// The unlock animation trigger sits inside the subscriber check, so with no listener neither
    /// the event nor the animation happens.
    /// </summary>
    private void OnTapToUnlockPressed(Tuple<CosmeticType, Rarity> a_bonusCosmeticTappedOn, string a_itemID)
    {
        if (TapToUnlockPressed != null)
        {
            TapToUnlockPressed(a_bonusCosmeticTappedOn, a_itemID);
            m_bonusCosmeticAnimationHelper.OnTapToUnlockPressed();
        }
    }

    /// <summary>
    /// Builds a new list so callers can change it without touching the serialized list; the bonus
    /// item is appended last, e.g. four regular displays give five entries with the bonus at index
    /// 4.
    /// </summary>
    public List<CosmeticItemDisplay> GetCosmeticDisplays()
    {
        List<CosmeticItemDisplay> allCosmetics = new List<CosmeticItemDisplay>(m_cosmeticItemDisplays)
            {m_bonusCosmeticItem};
        return allCosmetics;
    }
}
