/*
 * Booster that turns the vehicle's wheels into large monster wheels for a time. Activate swaps the
 * wheel sprite, boosts motor speed, grip and suspension on a first activation, sets a heavier
 * wheel mass and starts growing the wheel colliders; FixedUpdate scales them over m_inflateTime
 * and then extends the hydraulics. Deactivate starts the reverse: it retracts the hydraulics,
 * waits until both sides are below m_maxExtendThreshold, shrinks the colliders over m_deflateTime
 * and finally restores the stored speed, grip, suspension, mass and sprite. Once retracting, it
 * reports internal deactivation, so the launcher stops timing it and waits for IsActive to turn
 * false.
 */
using UnityEngine;

public class MonsterMini : MonoBehaviour, IActiveBooster
{
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private VehicleCosmeticsApplicator m_vehicleCosmeticsApplicator;

    /// <summary>
    /// Mass applied to both wheel bodies while boosted. The back wheel's earlier mass is what gets
    /// restored.
    /// </summary>
    [SerializeField] private float m_extendWheelMass = 8f;
    [SerializeField] private Sprite m_monsterWheelHD;
    [SerializeField] private Sprite m_monsterWheelSD;
    /// <summary>
    /// Compared against GetHydraulicExtendPercentage for each side. Both sides must be below it
    /// before the collider shrink starts.
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField] private float m_maxExtendThreshold = 0.05f;
    
    [SerializeField] private AudioPlayer m_audioPlayer;
    [SerializeField] private GameBalanceData m_gameBalanceData;
    [SerializeField] private GraphicsQualityConfig m_graphicsQualityConfig;

    /// <summary>
    /// Durations in seconds of the grow and shrink lerps. A zero value makes the lerp factor
    /// infinite, so the lerp finishes on its first step.
    /// </summary>
    [SerializeField] [Range(0f,5f)] private float m_inflateTime = 0.5f;
    [SerializeField] [Range(0f,5f)] private float m_deflateTime = 0.25f;

    [SerializeField] private float m_airRotationMultiplier = 0.5f;
    [SerializeField] private float m_groundRotationMultiplier = 4f;

    private Sprite m_monsterWheel;
    /// <summary>
    /// Collider scales for normal and monster wheels. Lerps start from the front wheel's current
    /// scale, so an activation in the middle of a shrink grows from wherever the shrink had
    /// reached.
    /// </summary>
    private Vector3 m_wheelsDefaultColliderScaleTarget = new Vector3(0.5f, 0.5f, 1f);
    private Vector3 m_wheelsExtendedColliderScaleTarget = new Vector3(1.5f, 1.5f, 1f);
    private Vector3 m_startScale = Vector3.zero;
    private Vector3 m_targetScale = Vector3.zero;

    private float m_initialWheelMass;
    /// <summary>
    /// Base speed to restore. Zero means it was never captured, and the restore is skipped in that
    /// case.
    /// </summary>
    private float m_initialSpeed;
    
    [SerializeField] [Range(0f, 1f)] private float m_motorSpeedIncreasePercentage;
    
    private float m_initialGrip;
    [SerializeField] [Range(0f, 1f)] private float m_gripIncreasePercentage;
    
    /// <summary>
    /// Nullable so the restore can tell whether the suspension was ever captured.
    /// </summary>
    private JointSuspension2D? m_initialSuspension;

    [SerializeField] [Range(0f, 1f)] private float m_suspensionFrequencyIncreasePercentage;
    [SerializeField] [Range(0f, 1f)] private float m_suspensionDampingIncreasePercentage;
    
    /// <summary>
    /// Replaced from balance data in Awake and on each Activate.
    /// </summary>
    private float m_boosterDurationInSeconds = 10f;

    private bool m_isActive;
    private bool m_isLerping;
    private bool m_isRetracting;

    private float m_lerpTime;

    private const int c_startSound = 0;
    private const int c_beanSound = 1;
    private const int c_finishSound = 2;

    private void Awake()
    {
        SetScaleFactorWheelSprite();
        SetBoosterValues();

        // Recorded again on each activation from the inactive state so the restore uses the mass
        // from just before the boost.
        m_initialWheelMass = m_vehicleManager.BackWheelRigidBody.mass;
    }

    private void Start()
    {
        m_vehicleManager.SetMonsterAirRotationMultiplier(m_airRotationMultiplier);
        m_vehicleManager.SetMonsterGroundRotationMultiplier(m_groundRotationMultiplier);
    }

    public void Reset()
    {
        // Immediate restore, used by the launcher before each Activate. Collider scale snaps to
        // default and DisableMonsterWheels puts back speed, grip, suspension, mass and sprite
        // without the timed shrink.
        SetWheelColliderScale(m_wheelsDefaultColliderScaleTarget);

        m_vehicleManager.RetractHydraulics(true);
        DisableMonsterWheels();
    }

    public void Activate(float a_boosterPowerPercentage)
    {
        // l_wasActive guards the capture of the base values, because capturing while already
        // boosted would store the boosted speed, grip and suspension as the values to restore.
        // Through the launcher, Reset has just cleared m_isActive, so it is false here.
        var l_wasActive = m_isActive;
        m_isActive = true;
        m_isLerping = true;
        m_isRetracting = false;
        SetBoosterValues();

        m_vehicleManager.SetMonsterActive(true);

        SetWheelSprite(m_monsterWheel);
        
        // The grow starts from the front collider's current scale, and SetWheelColliderScale
        // applies the result to both wheels.
        m_startScale = m_vehicleManager.FrontWheelCollider.gameObject.transform.localScale;
        m_targetScale = m_wheelsExtendedColliderScaleTarget;
        m_lerpTime = 0f;

        if (!l_wasActive)
        {
            SetMonsterSpeedActive(true);
            SetMonsterGripActive(true);
            SetMonsterSuspensionActive(true);

            m_initialWheelMass = m_vehicleManager.BackWheelRigidBody.mass;
        }
        // Both wheels get the same extended mass, whatever each one had before.
        m_vehicleManager.FrontWheelRigidBody.mass = m_vehicleManager.BackWheelRigidBody.mass = m_extendWheelMass;

        m_vehicleManager.SetWheelsInFront(true);

        m_audioPlayer.Play(c_startSound);
        m_audioPlayer.Play(c_beanSound);
    }

    public void Deactivate()
    {
        // Deactivate only starts the retract. m_isActive stays true until the shrink finishes in
        // DisableMonsterWheels, so the launcher keeps its entry until then. If called during the
        // grow, the running lerp switches to m_deflateTime and ends in DisableMonsterWheels with
        // the colliders at the extended target.
        m_isRetracting = true;

        m_startScale = m_vehicleManager.FrontWheelCollider.gameObject.transform.localScale;
        m_targetScale = m_wheelsDefaultColliderScaleTarget;
        m_lerpTime = 0f;

        m_vehicleManager.RetractHydraulics(false);

        m_audioPlayer.Play(c_finishSound);
    }

    private void DisableMonsterWheels()
    {
        m_isActive = false;
        m_isLerping = false;
        m_isRetracting = false;

        m_vehicleManager.SetMonsterActive(false);
        m_vehicleManager.SetWheelsInFront(false);
        SetWheelSprite(m_vehicleCosmeticsApplicator.EquippedWheel);

        SetMonsterSpeedActive(false);
        SetMonsterGripActive(false);
        SetMonsterSuspensionActive(false);
        m_vehicleManager.FrontWheelRigidBody.mass = m_vehicleManager.BackWheelRigidBody.mass = m_initialWheelMass;
    }

    public bool HasInternalDeactivation()
    {
        // Before retracting this returns false, so the launcher's timer can call Deactivate. After
        // that it returns true, so Deactivate is not called again.
        return m_isRetracting || !m_isActive;
    }

    public bool IsActive()
    {
        return m_isActive;
    }

    public float GetDuration()
    {
        return m_boosterDurationInSeconds;
    }

    /// <summary>
    /// The lerp runs in FixedUpdate and advances by fixedDeltaTime, keeping it in step with the
    /// physics that uses the colliders.
    /// </summary>
    private void FixedUpdate()
    {
        MonsterTransform();
    }

    private void MonsterTransform()
    {
        if (m_isLerping)
        {
            m_lerpTime += Time.fixedDeltaTime;

            var l_lerpDuration = m_isRetracting ? m_deflateTime : m_inflateTime;
            // Example: with m_inflateTime 0.5 and a 0.02 fixed step, the factor reaches 1 after 25
            // steps. Vector3.Lerp clamps the factor, so overshooting past 1 leaves the scale at
            // the target.
            var l_lerpDurationFactor = m_lerpTime / l_lerpDuration;

            SetWheelColliderScale(Vector3.Lerp(m_startScale, m_targetScale, l_lerpDurationFactor));

            // A finished grow extends the hydraulics, and a finished shrink restores everything.
            if (l_lerpDurationFactor >= 1f)
            {
                m_isLerping = false;
                if (m_isRetracting)
                {
                    DisableMonsterWheels();
                }
                else
                {
                    m_vehicleManager.ExtendHydraulics();
                }
            }
        }
        else if (m_isRetracting && m_vehicleManager.GetHydraulicExtendPercentage(true) < m_maxExtendThreshold &&
                 m_vehicleManager.GetHydraulicExtendPercentage(false) < m_maxExtendThreshold)
        {
            // Reached only while retracting and not lerping. Once both hydraulics are nearly
            // retracted they are disabled, and the shrink lerp runs from the scale captured in
            // Deactivate.
            m_vehicleManager.EnableHydraulics(false);
            m_isLerping = true;
        }
    }

    private void SetWheelColliderScale(Vector3 a_vector3)
    {
        m_vehicleManager.BackWheelCollider.gameObject.transform.localScale = a_vector3;
        m_vehicleManager.FrontWheelCollider.gameObject.transform.localScale = a_vector3;
    }

    private void SetWheelSprite(Sprite a_sprite)
    {
        m_vehicleCosmeticsApplicator.FrontWheelSpriteRenderer.sprite = a_sprite;
        m_vehicleCosmeticsApplicator.BackWheelSpriteRenderer.sprite = a_sprite;
    }

    private void SetMonsterSpeedActive(bool b_isActive)
    {
        if (b_isActive)
        {
            m_initialSpeed = m_vehicleManager.MotorSpeed;
            // Adds a fraction of the current speed: a speed of 100 with 0.2 becomes 120.
            m_vehicleManager.MotorSpeed = m_initialSpeed + (m_initialSpeed * (m_motorSpeedIncreasePercentage));
        }
        else if (m_initialSpeed > 0f)
        {
            m_vehicleManager.MotorSpeed = m_initialSpeed;
        }
    }

    private void SetMonsterGripActive(bool b_isActive)
    {
        // sharedMaterial is the material asset itself, so changing its friction affects every
        // collider that uses it until it is restored. The front wheel's material is then assigned
        // to both wheels.
        var l_wheelPhysicMaterial = m_vehicleManager.FrontWheelCollider.sharedMaterial;

        if (b_isActive)
        {
            m_initialGrip = l_wheelPhysicMaterial.friction;
            // Example: friction 0.4 with an increase of 0.5 becomes 0.6.
            l_wheelPhysicMaterial.friction = m_initialGrip + (m_initialGrip * m_gripIncreasePercentage);
        }
        else if (m_initialGrip > 0f)
        {
            l_wheelPhysicMaterial.friction = m_initialGrip;
        }

        m_vehicleManager.FrontWheelCollider.sharedMaterial = m_vehicleManager.BackWheelCollider.sharedMaterial =
            l_wheelPhysicMaterial;
    }

    private void SetMonsterSuspensionActive(bool b_isActive)
    {
        if (b_isActive)
        {
            // The back wheel's suspension is the base for all four joints. Any different settings
            // on the front or axle joints are replaced by it, both when boosting and when
            // restoring.
            m_initialSuspension = m_vehicleManager.BackWheelJoint.suspension;
            var l_suspension = m_initialSuspension.Value;
            l_suspension.frequency =
                l_suspension.frequency + (l_suspension.frequency * m_suspensionFrequencyIncreasePercentage);
            l_suspension.dampingRatio =
                l_suspension.dampingRatio + (l_suspension.dampingRatio * m_suspensionDampingIncreasePercentage);

            m_vehicleManager.FrontWheelJoint.suspension = l_suspension;
            m_vehicleManager.BackWheelJoint.suspension = l_suspension;
            m_vehicleManager.FrontWheelJointAxle.suspension = l_suspension;
            m_vehicleManager.BackWheelJointAxle.suspension = l_suspension;
        }
        else if (m_initialSuspension != null)
        {
            m_vehicleManager.FrontWheelJoint.suspension = m_initialSuspension.Value;
            m_vehicleManager.BackWheelJoint.suspension = m_initialSuspension.Value;
            m_vehicleManager.FrontWheelJointAxle.suspension = m_initialSuspension.Value;
            m_vehicleManager.BackWheelJointAxle.suspension = m_initialSuspension.Value;
        }
    }

    private void SetScaleFactorWheelSprite()
    {
        var l_androidConfig = m_graphicsQualityConfig.Android;
        // The HD or SD monster sprite is chosen once, in Awake, from the Android entry of the
        // quality config.
        m_monsterWheel = (l_androidConfig.IsHDSupported() ? m_monsterWheelHD : m_monsterWheelSD);
    }

    private void SetBoosterValues()
    {
        m_boosterDurationInSeconds = m_gameBalanceData.MonsterMiniDurationSeconds;
    }
}
