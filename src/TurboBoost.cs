/*
 * Booster that pushes the vehicle forward with a continuous force and ends with a soft landing.
 * Activate sets the force from balance data and power, starts the particles and the in animation,
 * and FixedUpdate applies the force on each physics step. When the launcher's timer calls
 * Deactivate, the push stops, the vehicle's soft landing is switched on and the particles thin
 * out. Only the vehicle's SoftLanded event clears m_isActive, stops the particles and plays the
 * out animation, so the launcher keeps the booster until then.
 */
using UnityEngine;

public class TurboBoost : MonoBehaviour, IActiveBooster
{
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private GameObject m_boosterParticles;
    [SerializeField] private ParticleSystem m_particleSystem;
    [SerializeField] private Animator m_animator;
    [SerializeField] private AudioPlayer m_audioPlayer;
    [SerializeField] private GameBalanceData m_gameBalanceData;

    private const int c_startSound = 0;
    private const int c_beanSound = 1;
    private const int c_loopingSound = 2;
    private const int c_finishSound = 3;
    /// <summary>
    /// Particle caps: the full amount while boosting, and a reduced amount while waiting for the
    /// soft landing.
    /// </summary>
    private const int c_reducedParticleAmount = 5;
    private const int c_maxParticleAmount = 1000;
    private Vector2 m_force = Vector2.zero;

    private readonly int m_outAnimationName = Animator.StringToHash("TurboOut"); 
    private readonly int m_inAnimationName = Animator.StringToHash("TurboIn");
    private AnimationCompleteStateBehaviour m_animationCompleteStateBehaviour;
    private float m_durationInSeconds;

    private bool m_isActive;

    private bool m_isAnimatedIn;
    /// <summary>
    /// Set by Deactivate. It blocks the force and any repeated Deactivate until SoftLanded clears
    /// it.
    /// </summary>
    private bool m_isSoftLanding;

    private void OnEnable()
    {
        // Subscribed to the vehicle's landing event only while this component is enabled.
        m_vehicleManager.SoftLanded += OnSoftLanded;
    }

    private void OnDisable()
    {
        m_vehicleManager.SoftLanded -= OnSoftLanded;
    }

    private void SetBoosterValues(float a_boosterPowerPercentage)
    {
        m_durationInSeconds = m_gameBalanceData.TurboBoostDurationSeconds;
        // Only x scales with power. For example, TurboBoostForce (40, 5) at 0.1 power gives (4,
        // 5).
        m_force = new Vector2(m_gameBalanceData.TurboBoostForce.x * a_boosterPowerPercentage,
            m_gameBalanceData.TurboBoostForce.y);

        // The particle object is hidden and the system restarted at full cap; Activate shows the
        // object right after.
        m_boosterParticles.SetActive(false);
        ActivateParticles();
    }

    private void FixedUpdate()
    {
        if (!m_isActive || m_isSoftLanding)
        {
            return;
        }
        
        DoBoost();
    }

    public void Reset()
    {
        m_isActive = false;

        // Rebind returns the animator to its default state, so a later TurboIn trigger starts
        // cleanly.
        m_animator.Rebind();
        m_boosterParticles.SetActive(false);
    }

    public void Activate(float a_boosterPowerPercentage)
    {
        SetBoosterValues(a_boosterPowerPercentage);
        m_isActive = true;

        m_isSoftLanding = false;

        m_boosterParticles.SetActive(true);
        m_animator.SetTrigger(m_inAnimationName);
        SetupStateActionHandler();

        m_audioPlayer.Play(c_startSound);
        m_audioPlayer.Play(c_beanSound);
    }

    public void Deactivate()
    {
        if (!m_isSoftLanding)
        {
            // The guard lets only the first Deactivate take effect, although the launcher repeats
            // the call every frame while IsActive stays true. The soft landing is enabled with the
            // current active flag.
            m_vehicleManager.SetSoftLandingActive(m_isActive);
            ReduceParticles();
            m_isSoftLanding = true;
        }
    }

    private void OnSoftLanded()
    {
        m_isSoftLanding = false;
        m_isActive = false;
        DeActivateParticles();
        ShowOutAnimation();
    }

    public float GetDuration()
    {
        return m_durationInSeconds;
    }


    public bool HasInternalDeactivation()
    {
        return false;
    }

    public bool IsActive()
    {
        return m_isActive;
    }

    public void OnAnimatedIn()
    {
        // Starts the looping sound at most once per boost. ShowOutAnimation clears the flag and
        // stops the loop.
        if (!m_isAnimatedIn)
        {
            m_isAnimatedIn = true;
            m_audioPlayer.Play(true, c_loopingSound, 1f);
        }
    }

    private void DoBoost()
    {
        // ForceMode2D.Force applies the push as a continuous force each physics step, so its
        // effect scales with the step time and the body's mass.
        m_vehicleManager.RigidBody2d.AddForce(m_force, ForceMode2D.Force);
    }

    private void SetupStateActionHandler()
    {
        // Each Activate adds a handler to the animator's state exit. The first exit removes it and
        // hides the particle object.
        m_animationCompleteStateBehaviour = m_animator.GetBehaviour<AnimationCompleteStateBehaviour>();
        m_animationCompleteStateBehaviour.StateExited += OnAnimationComplete;
    }

    private void OnAnimationComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        m_animationCompleteStateBehaviour.StateExited -= OnAnimationComplete;
        m_boosterParticles.SetActive(false);
    }

    private void ShowOutAnimation()
    {
        m_animator.SetTrigger(m_outAnimationName);

        if (m_isAnimatedIn)
        {
            m_audioPlayer.Stop(c_loopingSound);
            m_audioPlayer.Play(c_finishSound);
            m_isAnimatedIn = false;
        }
    }

    private void ActivateParticles()
    {
        // The main and emission modules are handles that write through to the particle system, so
        // setting fields on these local copies takes effect.
        var mainModule = m_particleSystem.main;
        mainModule.maxParticles = c_maxParticleAmount;

        var emissionModule = m_particleSystem.emission;
        emissionModule.enabled = true;

        m_particleSystem.Play();
    }

    private void ReduceParticles()
    {
        var mainModule = m_particleSystem.main;
        mainModule.maxParticles = c_reducedParticleAmount;
    }

    private void DeActivateParticles()
    {
        var emission = m_particleSystem.emission;
        // Emission is switched off before Stop, so no new particles are spawned after the landing.
        emission.enabled = false;

        m_particleSystem.Stop();
    }
}
