/*
 * Shows one tutorial tip at a time. ShowPanel hides all three tip objects, then activates the
 * chosen one and plays its animator state by hashed name. NONE hides the whole panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTipsPanel : MonoBehaviour
{
    [SerializeField] private GameObject m_tutorialOrderDeliver;
    [SerializeField] private GameObject m_tutorialOrderSpecial;
    [SerializeField] private GameObject m_tutorialUpgradeLevel;
    [SerializeField] private Animator m_animator;

    private readonly int m_tutorialOrderDeliverAnimation = Animator.StringToHash("TutorialOrderDeliver");
    private readonly int m_tutorialOrderSpecialAnimation = Animator.StringToHash("TutorialOrderSpecial");
    private readonly int m_tutorialOrderUpgradeLevelAnimation = Animator.StringToHash("TutorialOrderUpgradeLevel");

    /// <summary>
    /// A value not named in the switch leaves every tip hidden and the panel itself unchanged.
    /// </summary>
    public void ShowPanel(TutorialTip tutorialTip)
    {
        HideAll();

        switch (tutorialTip)
        {
            case TutorialTip.ORDER_DELIVERY:
                m_tutorialOrderDeliver.SetActive(true);
                m_animator.Play(m_tutorialOrderDeliverAnimation);
                break;
            case TutorialTip.ORDER_SPECIAL:
                m_tutorialOrderSpecial.SetActive(true);
                m_animator.Play(m_tutorialOrderSpecialAnimation);
                break;
            case TutorialTip.UPGRADE_LEVEL:
                m_tutorialUpgradeLevel.SetActive(true);
                m_animator.Play(m_tutorialOrderUpgradeLevelAnimation);
                break;
            // Deactivates this panel's own GameObject; ShowPanel never reactivates it, so a later
            // tip is only visible if the caller first enables the panel again.
            case TutorialTip.NONE:
                gameObject.SetActive(false);
                break;
        }
    }

    private void HideAll()
    {
        m_tutorialOrderDeliver.SetActive(false);
        m_tutorialOrderSpecial.SetActive(false);
        m_tutorialUpgradeLevel.SetActive(false);
    }
}
