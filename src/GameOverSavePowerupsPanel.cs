/*
 * Game-over panel that offers to keep boosters in exchange for gems or an ad. It shows the gem
 * price and picks one of three preset containers, sized for one, two or three boosters, then fills
 * that container with their sprites. No, Ad and Gem presses are raised as events for subscribers.
 * Showing a container never hides the others, so ResetPowerupContainers should run before
 * SetPowerupSprites whenever the booster count may change.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameOverSavePowerupsPanel : MonoBehaviour
{
    #region Protected Memebers

    [SerializeField] protected GameObject m_gameOverContent;

    #endregion

    #region Powerup Reference

    [Header("Powerup Options")]
    [SerializeField] private TextMeshProUGUI m_gemCostText;
    [SerializeField] private GameOverPowerupContainerPanel m_onePowerupContainer;
    [SerializeField] private GameOverPowerupContainerPanel m_twoPowerupContainer;
    [SerializeField] private GameOverPowerupContainerPanel m_threePowerupContainer;
    /// <summary>
    /// Chosen by SetPowerupContainerActive; SetPowerupSprites writes the sprites into it right
    /// after the choice is made.
    /// </summary>
    private GameOverPowerupContainerPanel m_activePowerupContainer;

    //--------------------------------------------------
    public void SetUpButtonText(int a_gemCost)
    {
        m_gemCostText.text = a_gemCost.ToString();
    }

    //--------------------------------------------------
    public void SetPowerupSprites(List<BoosterUIDataItem> a_powerupData)
    {
        SetPowerupContainerActive(a_powerupData);
        // For a count outside 1 to 3, no container is chosen, so this uses whichever container the
        // field already held.
        m_activePowerupContainer.SetContainersPowerups(a_powerupData);
    }

    //--------------------------------------------------
    public void ResetPowerupContainers()
    {
        m_onePowerupContainer.gameObject.SetActive(false);
        m_twoPowerupContainer.gameObject.SetActive(false);
        m_threePowerupContainer.gameObject.SetActive(false);
    }

    //--------------------------------------------------
    private void SetPowerupContainerActive(List<BoosterUIDataItem> a_powerupData)
    {
        // Only one of the three checks can match, since Count has a single value. Any other count
        // shows no container.
        if (a_powerupData.Count == 1)
        {
            m_onePowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_onePowerupContainer;
        }
        if (a_powerupData.Count == 2)
        {
            m_twoPowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_twoPowerupContainer;
        }
        if (a_powerupData.Count == 3)
        {
            m_threePowerupContainer.gameObject.SetActive(true);
            m_activePowerupContainer = m_threePowerupContainer;
        }
    }

    private bool BitFlagAnd(int a_bitFlagA, int a_bitFlagB)
    {
        // True when every bit set in B is also set in A. For example, A = 0b0110 and B = 0b0100
        // give true, while B = 0b0001 gives false.
        return (a_bitFlagA & a_bitFlagB) == a_bitFlagB;
    }

    #endregion

    #region Events

    public event Action NoPressed;
    public event Action AdPressed;
    public event Action GemPressed;

    #endregion

    #region Monobehaviours

    protected virtual void OnEnable()
    {
        // Content is turned on again each time the panel is enabled.
        m_gameOverContent.SetActive(true);
    }

    #endregion

    #region Public Methods

    public virtual void OnNoPress()
    {
        // Each press handler raises its event only when something is subscribed.
        if (NoPressed != null)
        {
            NoPressed();
        }
    }

    public virtual void OnAdPress()
    {
        if (AdPressed != null)
        {
            AdPressed();
        }
    }

    public virtual void OnGemPress()
    {
        if (GemPressed != null)
        {
            GemPressed();
        }
    }

    #endregion
}
