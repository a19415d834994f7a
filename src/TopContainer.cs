/*
 * Top bar of the menus. It shows the settings or back button, the tab buttons and the wallets as
 * each screen requests, displays the player level and raises an event for each button press. Coin
 * and jewel counts do not jump to new values. UpdateCoins and UpdateJewels take the number
 * currently shown as the start, then set a target, a direction and a per-frame step. Update moves
 * the shown value one step per frame until it passes the target, where it is clamped. Coins and
 * jewels run the same logic on separate fields.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TopContainer : MonoBehaviour
{
    [SerializeField] private GameObject m_settingsButton;
    [SerializeField] private GameObject m_backButton;
    [SerializeField] private GameObject m_tabButtons;
    [SerializeField] private GameObject m_wallets;

    #region Events

    public event Action LeaderboardPressed;
    public event Action AchievementsPressed;
    public event Action VehiclePressed;
    public event Action CustomisePressed;
    public event Action VipPressed;
    public event Action GemsPressed;
    public event Action CoinsPressed;
    public event Action ShopOffersPressed;
    public event Action BackPressed;
    public event Action SettingsPressed;

    #endregion

    #region Level References

    [Header("Level")]
    [SerializeField] private TextMeshProUGUI m_levelText;

    #endregion

    #region Coin References

    [Header("Coins")]
    [SerializeField] private TextMeshProUGUI m_coinAmount;

    #endregion

    #region Jewel References

    [Header("Jewels")]
    [SerializeField] private TextMeshProUGUI m_jewelAmount;

    /// <summary>
    /// Target, current value and per-frame step of the coin count. Current is a float so that
    /// fractional steps add up between frames.
    /// </summary>
    private float m_coinTarget;
    private float m_coinCurrent;
    private float m_coinIncrementValue;

    private float m_jewelTarget;
    private float m_jewelCurrent;
    private float m_jewelIncrementValue;

    private float m_levelTarget;
    private float m_levelCurrent;
    private float m_levelIncrementValue;
    private float m_levelPrevious;

    /// <summary>
    /// At most one flag of each pair is true while a count runs; when both are false, the value
    /// holds still.
    /// </summary>
    private bool m_coinCountUp;
    private bool m_coinCountDown;

    private bool m_jewelsCountUp;
    private bool m_jewelsCountDown;

    /// <summary>
    /// The number of frames a count takes, not seconds. The step is the full difference divided by
    /// this value, and Update adds one step per frame.
    /// </summary>
    private float m_animationTime = 10.0f;

    #endregion

    private void Start()
    {
    }

    //--------------------------------------------------
    // Method Name: Set
    // Description: Sets the correct elements visible to the state passed in
    //--------------------------------------------------
    public void Set(SettingsBackState a_settingsBackState, 
                    ComponentState a_tabsOn, 
                    ComponentState a_walletsOn)
    {
        // Each of the three switches sets one group of elements. A value with no matching case
        // leaves that group as it was.
        switch (a_settingsBackState)
        {
            case SettingsBackState.OFF:
                m_settingsButton.SetActive(false);
                m_backButton.SetActive(false);
                break;
            case SettingsBackState.SETTINGS:
                m_settingsButton.SetActive(true);
                m_backButton.SetActive(false);
                break;
            case SettingsBackState.BACK:
                m_settingsButton.SetActive(false);
                m_backButton.SetActive(true);
                break;
        }

        switch (a_tabsOn)
        {
            case ComponentState.OFF:
                m_tabButtons.SetActive(false);
                break;
            case ComponentState.ON:
                m_tabButtons.SetActive(true);
                break;
        }

        switch (a_walletsOn)
        {
            case ComponentState.OFF:
                m_wallets.SetActive(false);
                break;
            case ComponentState.ON:
                m_wallets.SetActive(true);
                break;
        }
    }

    public void UpdateLevel(int a_currentLevel)
    {
        // The level is written directly, with no counting animation.
        m_levelText.text = a_currentLevel.ToString();
    }

    public void UpdateCoins(int a_coinAmount)
    {
        m_coinTarget = a_coinAmount;
        float currentCoins = 0;
        // The start value is read back from the displayed text, so a new call during a running
        // count starts from the rounded number on screen. Text that does not parse starts the
        // count from 0.
        if (float.TryParse(m_coinAmount.text, out currentCoins))
        {
            m_coinCurrent = currentCoins;
        }
        else
        {
            m_coinCurrent = 0;
        }
        // An equal target sets neither flag, so any earlier direction stays in place, and the step
        // below becomes 0.
        if (m_coinTarget > m_coinCurrent)
        {
            m_coinCountUp = true;
            m_coinCountDown = false;
        }
        else if (m_coinTarget < m_coinCurrent)
        {
            m_coinCountUp = false;
            m_coinCountDown = true;
        }

        // Example: a shown value of 100 and a target of 150 give a step of 5, so the value reaches
        // 150 after ten frames. The count stops on the frame after the value goes past 150, when
        // it is set back to the target.
        m_coinIncrementValue = (m_coinTarget - m_coinCurrent) / m_animationTime;
    }

    public void UpdateJewels(int a_jewelAmount)
    {
        m_jewelTarget = a_jewelAmount;
        float currentjewels = 0;
        // Same start rule as coins: the count begins from the parsed jewel text, or from 0 if the
        // text does not parse.
        if (float.TryParse(m_jewelAmount.text, out currentjewels))
        {
            m_jewelCurrent = currentjewels;
        }
        else
        {
            m_jewelCurrent = 0;
        }
        if (m_jewelTarget > m_jewelCurrent)
        {
            m_jewelsCountUp = true;
            m_jewelsCountDown = false;
        }
        else if (m_jewelTarget < m_jewelCurrent)
        {
            m_jewelsCountUp = false;
            m_jewelsCountDown = true;
        }

        m_jewelIncrementValue = (m_jewelTarget - m_jewelCurrent) / m_animationTime;
    }

    //=====================================
    //Onclick Functions
    //=====================================

    #region Onclick Functions
    public void OnLeaderboardPressed()
    {
        // Each handler raises its event only when something is subscribed.
        if (LeaderboardPressed != null)
        {
            LeaderboardPressed();
        }
    }

    public void OnAchievementsPressed()
    {
        if (AchievementsPressed != null)
        {
            AchievementsPressed();
        }
    }

    public void OnVehiclePressed()
    {
        if (VehiclePressed != null)
        {
            VehiclePressed();
        }
    }

    public void OnCustomisePressed()
    {
        if (CustomisePressed != null)
        {
            CustomisePressed();
        }
    }
    
    public void OnVipPressed()
    {
        if (VipPressed != null)
        {
            VipPressed();
        }
    }

    public void OnGemsPressed()
    {
        if (GemsPressed != null)
        {
            GemsPressed();
        }
    }

    public void OnCoinsPressed()
    {
        if (CoinsPressed != null)
        {
            CoinsPressed();
        }
    }

    public void OnShopOffersPressed()
    {
        if (ShopOffersPressed != null)
        {
            ShopOffersPressed();
        }
    }

    public void OnBackPressed()
    {
        if (BackPressed != null)
        {
            BackPressed();
        }
    }

    public void OnSettingsButton()
    {
        if (SettingsPressed != null)
        {
            SettingsPressed();
        }
    }
    #endregion

    //=====================================

    void Update()
    {
        // Runs every frame and rewrites both texts even when no count is running.
        UpdateCoinText();
        UpdateJewelText();
    }

    void UpdateCoinText()
    {
        if (m_coinCountUp)
        {
            // The comparison is strict, so the value is clamped only once it has gone past the
            // target, not when it equals it.
            if (m_coinCurrent > m_coinTarget)
            {
                m_coinCurrent = m_coinTarget;
                m_coinCountUp = false;
            }
            else
            {
                m_coinCurrent += m_coinIncrementValue;
            }
        }
        else if (m_coinCountDown)
        {
            // Mirror of the count-up branch. The step is negative here, so the value falls until
            // it drops below the target.
            if (m_coinCurrent < m_coinTarget)
            {
                m_coinCurrent = m_coinTarget;
                m_coinCountDown = false;
            }
            else
            {
                m_coinCurrent += m_coinIncrementValue;
            }
        }

        // Math.Round rounds halves to even, so 2.5 shows as 2 and 3.5 shows as 4.
        m_coinAmount.text = Math.Round(m_coinCurrent).ToString();
    }

    void UpdateJewelText()
    {
        // Same stepping as for coins, using the jewel fields.
        if (m_jewelsCountUp)
        {
            if (m_jewelCurrent > m_jewelTarget)
            {
                m_jewelCurrent = m_jewelTarget;
                m_jewelsCountUp = false;
            }
            else
            {
                m_jewelCurrent += m_jewelIncrementValue;
            }
        }
        else if (m_jewelsCountDown)
        {
            if (m_jewelCurrent < m_jewelTarget)
            {
                m_jewelCurrent = m_jewelTarget;
                m_jewelsCountDown = false;
            }
            else
            {
                m_jewelCurrent += m_jewelIncrementValue;
            }
        }

        m_jewelAmount.text = Math.Round(m_jewelCurrent).ToString();
    }


}
