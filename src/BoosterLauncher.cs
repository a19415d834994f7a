/*
 * Starts the game's five boosters and times how long each runs. Activate maps a BoosterType to its
 * component, records Time.time as its start and calls Reset and then Activate with a power based
 * on vehicle speed. Update deactivates boosters whose duration has passed and drops those no
 * longer active, turning the stack's enhanced mode off when none remain. SetPaused moves each
 * start time forward by the paused span, so time spent paused is not counted against any booster.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BoosterLauncher : MonoBehaviour
{
    [SerializeField] private StackManager m_stackManager;
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private BalloonStack m_balloonStack;
    [SerializeField] private JumpGlide m_jumpGlide;
    [SerializeField] private MonsterMini m_monsterMini;
    [SerializeField] private StackFreeze m_stackFreeze;
    [SerializeField] private TurboBoost m_turboBoost;
    
    /// <summary>
    /// Maps each running booster to its start time in Time.time seconds. A booster is added only
    /// when absent, so it appears at most once.
    /// </summary>
    private Dictionary<IActiveBooster, float> m_activeBoosters = new Dictionary<IActiveBooster, float>();
    private float m_pausedTime;
    private float m_maxVehicleSpeed = 15f;
    private bool m_isPaused;

    public void SetPaused(bool a_isPaused)
    {
        m_isPaused = a_isPaused;
        if (a_isPaused)
        {
            m_pausedTime = Time.time;
        }
        else
        {
            // Example: paused at 20s and resumed at 23s adds 3s to every start, so a booster
            // started at 18s is then timed as if started at 21s. The keys are copied to a list
            // first because writing into the dictionary while enumerating its Keys can invalidate
            // the enumerator.
            var l_pausedDuration = Time.time - m_pausedTime;
            var l_boosterKeys = m_activeBoosters.Keys.ToList();
            
            foreach (var l_booster in l_boosterKeys)
            {
                m_activeBoosters[l_booster] += l_pausedDuration;
            }
        }
    }

    public float Activate(BoosterType a_boosterType)
    {
        return ActivateBooster(a_boosterType);
    }

    public void Reset()
    {
        foreach (IActiveBooster l_booster in m_activeBoosters.Keys)
        {
            l_booster.Reset();
        }

        // Boosters are reset but not deactivated. The table is replaced with an empty one, so
        // later Activate calls start them fresh.
        m_activeBoosters = new Dictionary<IActiveBooster, float>();
    }

    public float GetDuration(BoosterType a_boosterType)
    {
        switch (a_boosterType)
        {
            case BoosterType.BALLOON_STACK:
                return m_balloonStack.GetDuration();
            case BoosterType.JUMP_GLIDE:
                return m_jumpGlide.GetDuration();
            case BoosterType.MONSTER_MINI:
                return m_monsterMini.GetDuration();
            case BoosterType.STACK_FREEZE:
                return m_stackFreeze.GetDuration();
            case BoosterType.TURBO_BOOST:
                return m_turboBoost.GetDuration();
            default:
                // Unknown types report a zero duration.
                return 0f;
        }
    }

    private void Update()
    {
        if (m_isPaused || m_activeBoosters.Count == 0)
        {
            return;
        }

        IActiveBooster l_targetBooster = null;
        
        foreach (var l_boosterDetails in m_activeBoosters)
        {
            var l_startTime = l_boosterDetails.Value;
            var l_booster = l_boosterDetails.Key;
            var l_timeCounter = Time.time - l_boosterDetails.Value;

            // Boosters that end themselves are never timed out here. Others get Deactivate once
            // elapsed time reaches GetDuration: for example, one started at 10s with an 8s
            // duration is deactivated on the first frame where Time.time is at least 18. The call
            // repeats every frame while the booster still reports active.
            if (!l_booster.HasInternalDeactivation() && l_timeCounter >= l_booster.GetDuration())
            {
                l_booster.Deactivate();
            }
            
            if (!l_booster.IsActive())
            {
                // Only the last inactive booster seen is kept, so at most one entry is removed per
                // frame. Removal waits until after the loop because the dictionary is being
                // enumerated.
                l_targetBooster = l_booster;
            }
        }

        if (l_targetBooster != null)
        {
            m_activeBoosters.Remove(l_targetBooster);
            l_targetBooster = null;

            if (m_activeBoosters.Count == 0)
            {
                m_stackManager.ToggleEnhancedStack(false);
            }
        }
    }

    private float ActivateBooster(BoosterType a_boosterType)
    {
        IActiveBooster l_booster = null;

        switch (a_boosterType)
        {
            case BoosterType.BALLOON_STACK:
                l_booster = m_balloonStack;
                break;
            case BoosterType.JUMP_GLIDE:
                l_booster = m_jumpGlide;
                break;
            case BoosterType.MONSTER_MINI:
                l_booster = m_monsterMini;
                break;
            case BoosterType.STACK_FREEZE:
                l_booster = m_stackFreeze;
                break;
            case BoosterType.TURBO_BOOST:
                l_booster = m_turboBoost;
                break;
            default:
                Debug.LogError("Booster not found in launcher : " + a_boosterType);
                break;
        }

        var l_startTime = 0f;
        if (l_booster == null)
        {
            return l_startTime;
        }

        // A booster that is already running is neither restarted nor re-timed. The method then
        // returns 0, the same as for an unknown type.
        if (!m_activeBoosters.ContainsKey(l_booster))
        {
            l_startTime = Time.time;
            m_activeBoosters.Add(l_booster, l_startTime);
            // Reset runs before Activate so each booster starts from its idle state.
            l_booster.Reset();

            var l_boosterPowerPercentage = GetBoosterPowerPercentage(m_vehicleManager);
            l_booster.Activate(l_boosterPowerPercentage);
        }

        // Enhanced mode is switched on for every valid request, including repeats of a running
        // booster.
        if (!m_stackManager.IsStackEnhanced)
        {
            m_stackManager.ToggleEnhancedStack(true);
        }

        return l_startTime;
    }
    
    private float GetBoosterPowerPercentage(VehicleManager a_vehicleManager)
    {
        // Power falls as forward speed rises. At speed 0 it is 1, at 7.5 it is 0.5, and from 13.5
        // upward it clamps to 0.1. Moving backwards gives values above 1, which clamp to 1.
        var l_bootserPowerPercentage = Mathf.Clamp(1f - (a_vehicleManager.RigidBody2d.velocity.x / m_maxVehicleSpeed), 0.1f, 1f);
        return l_bootserPowerPercentage;
    }
}
