/*
 * Counts down a timer image for a game-over ad offer and hides the offer's object when the time
 * runs out. This is a plain class, not a component, so its owner must call UpdateTimer every frame
 * for the fill to drain. The constructor sets the fill to the starting amount before any update
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

//==================================================
// File Name - GameOverAd.cs
//==================================================

public class GameOverAd
{
    #region Protected Members

    protected GameObject m_adObject;
    protected Image m_timerFill;
    protected int m_ad_timeOut = 10;
    protected float m_startingFillAmount = 1.0f;

    #endregion

    #region Constructor

    public GameOverAd(Image a_timerFill, int a_ad_Timeout, float a_startingFillAmount, GameObject a_adObject)
    {
        m_timerFill = a_timerFill;
        m_startingFillAmount = a_startingFillAmount;
        // Applied here so the first UpdateTimer drains from the given starting amount.
        m_timerFill.fillAmount = m_startingFillAmount;
        m_ad_timeOut = a_ad_Timeout;
        m_adObject = a_adObject;
    }

    #endregion

    #region Public Methods

    public GameObject AdObject
    {
        get { return m_adObject; }
    }

    public Image TimerFill
    {
        get { return m_timerFill; }
    }

    public int AdTimeOut
    {
        get { return m_ad_timeOut; }
        set { m_ad_timeOut = value; }
    }

    public float StartingFillAmount
    {
        set { m_startingFillAmount = value; }
    }

    //==================================================
    // Method Name - ToggleAdPanel
    // Description - Toggles the ad panel visibility 
    //==================================================

    public virtual void ToggleAdPanel(bool isAdButtonActive)
    {
        m_adObject.SetActive(isAdButtonActive);
    }

    public virtual void UpdateTimer()
    {
        // The object is hidden only while it is active in the hierarchy. In every other case, each
        // call keeps lowering the fill.
        if (m_timerFill.fillAmount <= 0 && m_adObject.activeInHierarchy)
        {
            m_adObject.SetActive(false);
        }
        else
        {
            // Empties a full fill (1.0) in a_ad_Timeout seconds. With a 10 s timeout and a 0.02 s
            // frame, each call removes 0.002.
            m_timerFill.fillAmount -= Time.deltaTime / m_ad_timeOut;
        }
    }

    #endregion
}
