/*
 * Booster that freezes the package stack for a fixed time. Activate asks StackManager to freeze
 * the stack against the vehicle, starts each package's freeze animation, plays sounds and sets the
 * vehicle's frozen stack height. Deactivate reverses this only while the booster is active. The
 * launcher times it out, since it reports no internal deactivation.
 */
using UnityEngine;

public class StackFreeze : MonoBehaviour, IActiveBooster
{
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private StackManager m_stackManager;
    [SerializeField] private AudioPlayer m_audioPlayer;
    [SerializeField] private GameBalanceData m_gameBalanceData;

    private float m_durationInSeconds;
    private bool m_isActive;

    const int c_startSound = 1;
    const int c_finishSound = 2;
    const int c_beanSound = 3;

    private void Awake()
    {
        SetBoosterValues();
    }

    private void SetBoosterValues()
    {
        m_durationInSeconds = m_gameBalanceData.StackFreezeDurationSeconds;
    }

    public void Reset()
    {
        // Reset goes through Deactivate, so a stack still frozen when the launcher resets is
        // thawed.
        Deactivate();
    }

    public void Activate(float a_boosterPowerPercentage)
    {
        SetBoosterValues();
        FreezeStack();
        // Set after FreezeStack, so the booster counts as active even with an empty stack where
        // nothing was frozen. Deactivate will then still call ThawStack.
        m_isActive = true;
    }

    public void Deactivate()
    {
        if (m_isActive)
        {
            ThawStack();
        }

        m_isActive = false;
    }

    public bool HasInternalDeactivation()
    {
        return false;
    }

    public bool IsActive()
    {
        return m_isActive;
    }

    public float GetDuration()
    {
        return m_durationInSeconds;
    }

    private void FreezeStack()
    {
        // With no packages, nothing is frozen, no sound plays and the stack height is left
        // unchanged.
        if (m_stackManager.ActiveStackPackages.Count <= 0)
        {
            return;
        }
        
        m_stackManager.FreezeStack(m_vehicleManager);
        
        foreach (var l_package in m_stackManager.ActiveStackPackages)
        {
            l_package.FreezeAnimationActive(true);
        }

        m_audioPlayer.Play(c_startSound);
        m_audioPlayer.Play(c_beanSound);

        m_vehicleManager.SetFrozenStackHeight();
    }

    private void ThawStack()
    {
        // The thaw is requested from StackManager before the package check, so it runs even when
        // the stack has since emptied.
        m_stackManager.ThawStack(m_vehicleManager);

        if (m_stackManager.ActiveStackPackages.Count <= 0)
        {
            return;
        }
        
        foreach (var l_package in m_stackManager.ActiveStackPackages)
        {
            l_package.FreezeAnimationActive(false);
        }

        // m_isActive is still true here when called from Deactivate, because it is cleared only
        // after ThawStack returns.
        if (m_isActive)
        {
            m_audioPlayer.Play(c_finishSound);
        }
    }
}
