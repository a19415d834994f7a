/*
 * Booster that launches the vehicle with a spring and then lets it drift down on a parachute.
 * While active, Update applies an impulse every frame during the jump period. After that it
 * switches global 2D gravity to the glide value once and checks for a wheel touching ground, at
 * which point it restores gravity and triggers the close animation. The booster ends itself: the
 * first state exit reported by the parachute animator's behaviour unsubscribes and calls Reset,
 * which clears the flags and hides the props.
 */
using UnityEngine;

public class JumpGlide : MonoBehaviour, IActiveBooster
{
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private GameObject m_glide;
    [SerializeField] private GameObject m_spring;
    [SerializeField] private GameObject m_parachute;
    [SerializeField] private Animator m_parachuteAnimator;
    [SerializeField] private Animator m_springAnimator;
    [SerializeField] private AudioPlayer m_audioPlayer;
    [SerializeField] private GameBalanceData m_gameBalanceData;

    private float m_glideGravity;
    private float m_jumpDurationSeconds;
    private float m_glideDurationSeconds;
    
    private const int c_springSound = 0;
    private const int c_parachuteSound = 1;
    private const int c_beanSound = 2;
    private Vector2 m_jumpForce = Vector2.zero;
    
    /// <summary>
    /// Trigger ids are hashed once here, so SetTrigger calls do not hash the names again.
    /// </summary>
    private readonly int m_openAnimationName = Animator.StringToHash("ParachuteOpen"); 
    private readonly int m_outAnimationName = Animator.StringToHash("ParachuteClose");
    private readonly int m_springTriggerName = Animator.StringToHash("SpringTrigger");

    private Rigidbody2D m_vehicleRigidBody;
    private bool m_isActive;
    private bool m_isGliding;
    /// <summary>
    /// Physics2D.gravity is captured in Awake so the global gravity changed for the glide can be
    /// put back. Only its y part is restored, with x set to zero.
    /// </summary>
    private Vector2 m_earthGravity;
    private float m_timeCounter;

    private AnimationCompleteStateBehaviour m_animationCompleteStateBehaviour;
    
    private void Awake()
    {
        // Full power until Activate supplies the real percentage, so GetDuration has values even
        // before any activation.
        SetBoosterValues(1f);

        m_vehicleRigidBody = m_vehicleManager.RigidBody2d;
        m_earthGravity = Physics2D.gravity;
    }

    private void SetBoosterValues(float a_boosterPowerPercentage)
    {
        m_jumpDurationSeconds = m_gameBalanceData.JumpDurationSeconds;
        // Only the horizontal part scales with power. For example, JumpForce (10, 20) at 0.5 power
        // gives (5, 20).
        m_jumpForce = new Vector2(m_gameBalanceData.JumpForce.x * a_boosterPowerPercentage,
            m_gameBalanceData.JumpForce.y);
        m_glideGravity = m_gameBalanceData.GlideGravity;
        m_glideDurationSeconds = m_gameBalanceData.GlideDurationSeconds;
    }

    private void Update()
    {
        if (m_isActive)
        {
            m_timeCounter += Time.deltaTime;
            // The impulse is added on every Update frame inside the jump window, so the total push
            // depends on how many frames fall in that window, not only on JumpForce.
            if (m_timeCounter < m_jumpDurationSeconds)
            {
                DoJump();
            }
            else
            {
                DoGlide();
                // This runs on every frame after the jump. Once grounded, the close trigger is set
                // again each frame until the animator's state exit resets the booster.
                CheckLanding();
            }
        }
    }

    public void Reset()
    {
        m_isActive = false;
        m_timeCounter = 0f;
        m_isGliding = false;

        // Gravity is global to the 2D physics world, so it must be restored here or later physics
        // would keep the glide value.
        Physics2D.gravity = new Vector3(0f, m_earthGravity.y);
        
        m_glide.SetActive(false);
        m_spring.SetActive(false);
        m_parachute.SetActive(false);
    }

    public void Activate(float a_boosterPowerPercentage)
    {
        SetBoosterValues(a_boosterPowerPercentage);
        m_isActive = true;

        m_glide.SetActive(true);
        m_spring.SetActive(true);
        m_parachute.SetActive(true);
        
        // Each activation adds one handler to the parachute animator's state exit, and
        // OnAnimationComplete removes it.
        SetupStateActionHandler();

        m_springAnimator.SetTrigger(m_springTriggerName);
        m_audioPlayer.Play(c_springSound);
        m_audioPlayer.Play(c_beanSound);
    }

    public void Deactivate()
    {
        m_isActive = false;
    }

    public bool HasInternalDeactivation()
    {
        // Returning true means the launcher never times this booster out. It stays in the launcher
        // until the animation exit makes IsActive false.
        return true;
    }

    public bool IsActive()
    {
        return m_isActive;
    }

    public float GetDuration()
    {
        // The launcher does not time out this booster, because HasInternalDeactivation returns
        // true. The real end comes from the landing and the animation exit.
        return m_glideDurationSeconds + m_jumpDurationSeconds;
    }

    private void DoJump()
    {
        m_vehicleRigidBody.AddForce(m_jumpForce, ForceMode2D.Impulse);
    }

    private void DoGlide()
    {
        // The guard makes the gravity switch, prop swap, animation trigger and sound happen once
        // per activation.
        if (!m_isGliding)
        {
            m_isGliding = true;
            Physics2D.gravity = new Vector3(0f, -m_glideGravity);
            
            m_spring.SetActive(false);
            m_parachute.SetActive(true);
            m_parachuteAnimator.SetTrigger(m_openAnimationName);
            m_audioPlayer.Play(c_parachuteSound);
        }
    }

    private void SetupStateActionHandler()
    {
        m_animationCompleteStateBehaviour = m_parachuteAnimator.GetBehaviour<AnimationCompleteStateBehaviour>();
        m_animationCompleteStateBehaviour.StateExited += OnAnimationComplete;
    }

    private void OnAnimationComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Unsubscribing before Reset means only the first state exit after activation ends the
        // booster.
        m_animationCompleteStateBehaviour.StateExited -= OnAnimationComplete;
        Reset();
    }

    private void CheckLanding()
    {
        if (m_vehicleManager.IsBackWheelGrounded() || m_vehicleManager.IsFrontWheelGrounded())
        {
            // Checked only after the jump window, so the wheels still touching ground at launch do
            // not count as a landing.
            Physics2D.gravity = new Vector3(0f, m_earthGravity.y);
            m_parachuteAnimator.SetTrigger(m_outAnimationName);
        }
    }
}
