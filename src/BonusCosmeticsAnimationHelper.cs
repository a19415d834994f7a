/*
 * Drives the bonus cosmetic animator: it fires a trigger on tap-to-unlock and rebinds the animator
 * whenever this component is disabled, so the animator returns to its default state.
 */
using UnityEngine;
using UnityEngine.Animations;

public class BonusCosmeticsAnimationHelper : MonoBehaviour
{
    [SerializeField] private Animator m_bonusCosmeticAnimator;

    private readonly int m_tapToUnlockPressed = Animator.StringToHash("Tap To Unlock Pressed");

    public Animator BonusCosmeticAnimator
    {
        get { return m_bonusCosmeticAnimator; }
    }

    private void OnDisable()
    {
        RebindAnimation();
    }

    public void RebindAnimation()
    {
        m_bonusCosmeticAnimator.Rebind();
    }

    public void OnTapToUnlockPressed()
    {
        m_bonusCosmeticAnimator.SetTrigger(m_tapToUnlockPressed);
    }
}
