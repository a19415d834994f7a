/*
 * Plays the home, upgrade or special-package button reveal by setting a trigger on one animator,
 * and rebinds that animator on disable so it starts fresh next time.
 */
using UnityEngine;

public class LeaveButtonAnimationHelper : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    private Animator m_leaveButtonAnimator;
    #endregion

    #region Private Fields

    private readonly int m_showHomeButtonTrigger = Animator
        .StringToHash("Show Home Button");
    private readonly int m_showUpgradeButtonTrigger = Animator
        .StringToHash("Show Upgrade Button");
    /// <summary>
    /// ShowSpecialPackageDeliveredButtonAnimation uses this hash of the "Show Special Package
    /// Delivered Button" trigger.
    /// </summary>
    private readonly int m_showLostBoxButtonTrigger = Animator
        .StringToHash("Show Special Package Delivered Button");
    #endregion

    #region Unity Callbacks

    private void OnDisable()
    {
        m_leaveButtonAnimator.Rebind();
    }
    #endregion

    #region Public Methods

    public void ShowHomeButtonAnimation()
    {
        m_leaveButtonAnimator.SetTrigger(m_showHomeButtonTrigger);
    }

    public void ShowUpgradeButtonAnimation()
    {
        m_leaveButtonAnimator.SetTrigger(m_showUpgradeButtonTrigger);
    }

    public void ShowSpecialPackageDeliveredButtonAnimation()
    {
        m_leaveButtonAnimator.SetTrigger(m_showLostBoxButtonTrigger);
    }
    #endregion
}
