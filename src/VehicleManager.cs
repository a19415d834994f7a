/*
 * Drives a 2D physics vehicle built from a main Rigidbody2D, wheel joints, optional hydraulic axle
 * sliders and a roof rack. Gas and brake messages only set flags. Each FixedUpdate turns those
 * flags into wheel-joint motor settings, in the priority order stopping, braking, accelerating,
 * coasting; it then adds air and one-wheel tilt torque, caps the height and damps soft landings.
 * Update measures the distance to the road with a box cast and watches for an upside-down pose,
 * and the fixed-step code reads that distance. Upgrade levels map through VehicleData to motor
 * speed, wheel friction, suspension frequency and rotation force, while Reset, WreckCar and the
 * hydraulics methods switch the rig between its intact, wrecked and raised states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VehicleManager : MonoBehaviour
{
    /// <summary>
    /// Raised from DoStopping on every fixed step once the popup delay has passed, not just once,
    /// so listeners should tolerate repeats.
    /// </summary>
    public event Action Stopped;
    /// <summary>
    /// Raised from Update on every frame once the upside-down timer has run out, and also at once
    /// by any roof rack collision.
    /// </summary>
    public event Action UpsideDown;
    /// <summary>
    /// Raised once per soft landing, because SoftLanding clears its own flag before invoking it.
    /// </summary>
    public event Action SoftLanded;

    [Header("Configuration")]
    [SerializeField] bool m_isActive;
    [SerializeField] float m_rotationForce;
    [SerializeField] float m_maxAngularVelocity;
    [Range(0f, 1f)]
    [SerializeField] float m_oneWheelGroundRotationMultiplier;
    /// <summary>
    /// Target wheel-joint motor speed; SetEngineUpgradeLevel overwrites it with the engine value
    /// for the current level.
    /// </summary>
    [SerializeField] float m_motorSpeed;
    [SerializeField] float m_motorTorque;
    /// <summary>
    /// Used as a rate in SetMotor: the Lerp factor each step is the frame time multiplied by this
    /// value, so larger values reach the target speed sooner.
    /// </summary>
    [SerializeField] float m_accelerationSeconds;
    [Range(0f, 1f)]
    [SerializeField] float m_autoCoastThreshold;
    [SerializeField] int m_upsideDownTimeoutSeconds;
    [Range(0.5f, 1f)]
    [SerializeField] float m_upsideDownAngleThreshold;
    /// <summary>
    /// Same quaternion-z comparison as the upside-down threshold; near the ground, past this value,
    /// the airborne backward tilt torque is withheld.
    /// </summary>
    [SerializeField] [Range(0.2f, 1f)] float m_backwardAngleThreshold;
    [SerializeField] [Range(0.2f, 1f)] float m_forwardAngleThreshold;
    [SerializeField] [Range(0f, 1f)] float m_accelerationPercentage;
    [SerializeField] [Range(0f, 1f)] float m_deccelerationPercentage;

    [Header("Stopping Settings")]
    [SerializeField] float m_stopDistance;

    /// <summary>
    /// Sampled from 0 to 1 as the stop time runs out; its value multiplies the starting x velocity
    /// to give the velocity for each step.
    /// </summary>
    [SerializeField] AnimationCurve m_decelerationCurve;


    [Header("References")]
    [SerializeField] VehicleData m_vehicleData;

    [SerializeField] WheelJoint2D m_backWheel;
    [SerializeField] WheelJoint2D m_frontWheel;
    [SerializeField] WheelJoint2D m_backWheelAxle;
    [SerializeField] WheelJoint2D m_frontWheelAxle;
    [SerializeField] SliderJoint2D m_backWheelHydraulic;
    [SerializeField] SliderJoint2D m_frontWheelHydraulic;
    [SerializeField] CircleCollider2D m_backWheelCollider;
    [SerializeField] CircleCollider2D m_frontWheelCollider;
    [SerializeField] GameObject m_centerOfMass;
    [SerializeField] Rigidbody2D m_rigidbody2D;
    [SerializeField] Rigidbody2D m_backWheelRigidBody;
    [SerializeField] Rigidbody2D m_frontWheelRigidBody;
    [SerializeField] BoxCollider2D m_roofRackCollider;
    [SerializeField] Transform m_raycastTransform;
    [SerializeField] Transform m_roofRackTransform;
    [SerializeField] Transform m_beanHeadTransform;
    [SerializeField] Transform m_backScissorSpringTransform;
    [SerializeField] Transform m_frontScissorSpringTransform;
    [SerializeField] EngineRpmSound m_engineRpmSound;
    [SerializeField] GameObject m_topper;
    [SerializeField] GameObject m_engineSmoke;
    [SerializeField] VehicleCosmeticsApplicator m_vehicleCosmeticsApplicator;
    [SerializeField] StackManager m_stackManager;
    [SerializeField] StackFreeze m_stackFreeze;

    /// <summary>
    /// Above this ground distance LimitHeight pushes the car down while it is still rising;
    /// m_heighLimitStrength is the force added each fixed step.
    /// </summary>
    [SerializeField] float m_heightLimit = 7;
    [SerializeField] float m_heighLimitStrength = 1000;
    [Range(0f, 20f)]
    [SerializeField] float m_minWreckVelocity = 8f;
    [Range(0f, 1f)]
    [SerializeField] float m_detachedWheelBounciness = 0.75f;
    [Range(0f, 10f)]
    [SerializeField] float m_hydraulicExtendMotorSpeed = 2f;
    [Range(-20f, 0f)]
    [SerializeField] float m_hydraulicRetractMotorSpeed = -1f;
    [SerializeField]
    [Range(0f, 1f)]
    float m_scissorSpringMinScale = 0.25f;
    /// <summary>
    /// Seconds of the stopping sequence after which DoStopping brakes and starts raising Stopped.
    /// </summary>
    [SerializeField] float m_popupDelay = 2f;

    /// <summary>
    /// Set from handling divided by m_forceToSpeedDevider. For example, a handling of 300 gives 60.
    /// </summary>
    float m_maxRotationSpeed;
    float m_brakeThreshold;

    bool m_isBraking;
    bool m_isAccelerating;
    bool m_isStopping;
    int m_roadLayerMask;
    float m_minAngle;
    Vector3 m_targetStopPosition;
    float m_timeToStop;
    float m_currentPopupTime;
    float m_currentStopTime;
    float m_initialVelocityX;
    Vector3 m_defaultPosition;
    Quaternion m_defaultRotation;
    Vector3 m_roofrackPosition;
    Quaternion m_roofrackRotation;
    Vector3 m_beanPosition;
    Quaternion m_beanRotation;

    float m_currentUpsideDownTime;

    /// <summary>
    /// Main body plus every child body, filled once in Start. Pause, UnPause and StopAllRigidbodies
    /// iterate over it.
    /// </summary>
    List<Rigidbody2D> m_rigidBodies;

    Vector2 m_rayBoxSize;
    float m_forceToSpeedDevider;
    /// <summary>
    /// Distance from the road below the raycast point, refreshed each Update. A box cast that hits
    /// nothing returns a default hit with distance 0, which reads as being near the ground.
    /// </summary>
    float m_groundedDistance;
    float maxSpeed;

    bool m_isMonsterActive;
    bool m_isSoftLandingActive;
    /// <summary>
    /// Per-step multipliers used by SoftLanding: x for horizontal speed and y for fall speed.
    /// </summary>
    Vector2 m_dampFactor;
    float m_softLandingHeight;
    /// <summary>
    /// Soft-landing limits: horizontal speed is damped above 8 and falling speed is damped below
    /// -5.
    /// </summary>
    Vector2 m_softLandingMax;

    Vector2 m_topperInitialPosition;

    GameObject m_frontWheelCopy;
    GameObject m_backWheelCopy;

    /// <summary>
    /// Sign applied to motor speed and torque. Backward is positive, and forward motor speed and
    /// forward tilt are negative.
    /// </summary>
    const int c_backwardsDirection = 1;
    const int c_forwardsDirection = -1;
    const float c_minGroundDistance = 2f;
    /// <summary>
    /// Turns integer upgrade values into fractions. For example, a grip of 80 becomes a friction of
    /// 0.8.
    /// </summary>
    const float c_hundredthMultiplier = 0.01f;
    /// <summary>
    /// Sprite sorting orders for wheels drawn in front of or behind the body; detached wheel copies
    /// always use the front order.
    /// </summary>
    const int c_wheelInFrontOrder = 3;
    const int c_wheelBehindOrder = 1;

    bool m_gameOverBraking;
    bool m_carMustBrakeToAStop;
    bool m_areHydraulicsEnabled;
    float m_monsterAirRotationMultiplier;
    float m_monsterGroundRotationMultiplier;

    /// <summary>
    /// Length of the ray cast by DeactivateFreezeStackOnCollision. It stays 0 until
    /// SetFrozenStackHeight is called.
    /// </summary>
    float m_frozenStackHeight;

    /// <summary>
    /// Set by DoRotation before it calls AddTorque; 0 there means AddTorque applies no torque but
    /// still clamps angular velocity.
    /// </summary>
    int m_rotationDirection;

    public bool IsActive
    {
        get
        {
            return m_isActive;
        }
        set
        {
            m_isActive = value;
            // Keeps the engine sound in step with the vehicle, so this property must be used, not
            // the field, to toggle both.
            m_engineRpmSound.IsActive = m_isActive;
        }
    }

    public float MotorSpeed
    {
        get
        {
            return m_motorSpeed;
        }
        set
        {
            m_motorSpeed = value;
        }
    }


    public int EngineUpgradeLevel { get; private set; }
    public int GripUpgradeLevel { get; private set; }
    public int SuspensionUpgradeLevel { get; private set; }
    public int HandlingUpgradeLevel { get; private set; }

    // PUBLIC method and accessors
    public CircleCollider2D FrontWheelCollider { get { return m_frontWheelCollider; } set { m_frontWheelCollider = value; } }
    public CircleCollider2D BackWheelCollider { get { return m_backWheelCollider; } set { m_backWheelCollider = value; } }
    public WheelJoint2D BackWheelJoint { get { return m_backWheel; } set { m_backWheel = value; } }
    public WheelJoint2D FrontWheelJoint { get { return m_frontWheel; } set { m_frontWheel = value; } }
    public WheelJoint2D BackWheelJointAxle { get { return m_backWheelAxle; } set { m_backWheelAxle = value; } }
    public WheelJoint2D FrontWheelJointAxle { get { return m_frontWheelAxle; } set { m_frontWheelAxle = value; } }

    public Rigidbody2D BackWheelRigidBody { get { return m_backWheelRigidBody; } set { m_backWheelRigidBody = value; } }
    public Rigidbody2D FrontWheelRigidBody { get { return m_frontWheelRigidBody; } set { m_frontWheelRigidBody = value; } }
    public Rigidbody2D RigidBody2d { get { return m_rigidbody2D; } }

    void Awake()
    {
        m_brakeThreshold = 0.5f;
        m_rayBoxSize = new Vector2(2f, 1f);
        m_groundedDistance = 0f;
        m_rotationDirection = 0;
        m_forceToSpeedDevider = 5f;
        m_isSoftLandingActive = false;
        m_dampFactor = new Vector2(0.99f, 0.9f);
        m_softLandingHeight = 6;
        m_softLandingMax = new Vector2(8, -5);
        // m_topper must be assigned before Awake runs; its local position here is what Reset
        // restores.
        m_topperInitialPosition = m_topper.transform.localPosition;
        m_isMonsterActive = false;
        // Interpolation smooths the body's drawn motion between physics steps; detached wheel
        // copies get the same setting.
        RigidBody2d.interpolation = RigidbodyInterpolation2D.Interpolate;
    }

    void Start()
    {
        MessageService msgService = ServiceLocator.GetService<MessageService>();
        msgService.Subscribe("ON_GAS_DOWN", GasHandler);
        msgService.Subscribe("ON_GAS_UP", ReleaseGasHandler);
        msgService.Subscribe("ON_BRAKE_DOWN", BrakeHandler);
        msgService.Subscribe("ON_BRAKE_UP", ReleaseBrakeHandler);
        m_roadLayerMask = LayerMask.GetMask(GameConstants.ROADMASK);
        // Moves the physics center of mass to a marker child, which changes how easily the tilt
        // torque tips the car.
        m_rigidbody2D.centerOfMass = m_centerOfMass.transform.localPosition;
        // Default poses are recorded before Reset is called below, because Reset snaps the car,
        // roof rack and head back to them.
        m_defaultPosition = this.transform.position;
        m_defaultRotation = this.transform.rotation;
        m_roofrackPosition = m_roofRackTransform.position;
        m_roofrackRotation = m_roofRackTransform.rotation;
        m_beanPosition = m_beanHeadTransform.position;
        m_beanRotation = m_beanHeadTransform.rotation;

        m_rigidBodies = new List<Rigidbody2D>();
        m_rigidBodies.Add(m_rigidbody2D);
        // GetComponentsInChildren also returns a component on this object itself, so the list
        // covers the main body and every child body.
        Rigidbody2D[] rigidBodies = GetComponentsInChildren<Rigidbody2D>();
        foreach (Rigidbody2D rigidBody in rigidBodies)
        {
            m_rigidBodies.Add(rigidBody);
        }

        Reset();

    }

    private void OnDestroy()
    {
        MessageService msgService = ServiceLocator.GetService<MessageService>();
        msgService.Unsubscribe("ON_GAS_DOWN", GasHandler);
        msgService.Unsubscribe("ON_GAS_UP", ReleaseGasHandler);
        msgService.Unsubscribe("ON_BRAKE_DOWN", BrakeHandler);
        msgService.Unsubscribe("ON_BRAKE_UP", ReleaseBrakeHandler);
    }

    private void OnEnable()
    {
        m_roofRackTransform.GetComponent<RoofRack>().OnRoofRackCollision += OnRoofRackCollision;
    }

    private void OnDisable()
    {
        m_roofRackTransform.GetComponent<RoofRack>().OnRoofRackCollision -= OnRoofRackCollision;
    }

    void Update()
    {
        // Order matters here: the upside-down test reads the ground distance from the previous
        // Update, before UpdateGroundDistance refreshes it.
        if (IsUpsideDownOnTheRoad())
        {
            if (IsUpsideDownTimedOut())
            {
                if (UpsideDown != null)
                {
                    UpsideDown();
                }
            }
        }
        else
        {
            ResetUpsideDownTimeout();
        }
        UpdateGroundDistance();

        UpdateSpringScale();
    }

    void FixedUpdate()
    {
        // An inactive vehicle gets no motor, height, landing, stop or freeze handling; Update
        // still runs its checks.
        if (!m_isActive) { return; }

        UpdateMotor();

        LimitHeight();
        SoftLanding();

        if (m_gameOverBraking)
        {
            StopCarAfterTimerOrLastPackage();
        }

        DeactivateFreezeStackOnCollision();
    }

    private void DeactivateFreezeStackOnCollision()
    {
        // Only while tipped past the upside-down angle and with the stack frozen does it cast from
        // the roof rack along the car's up axis. A road hit within the frozen stack height gives a
        // positive distance and unfreezes the stack.
        if (Mathf.Abs(transform.rotation.z) > m_upsideDownAngleThreshold && m_stackFreeze.IsActive())
        {
            float distance = 0;
            distance = Physics2D.Raycast(m_roofRackTransform.position, this.transform.up, m_frozenStackHeight, m_roadLayerMask).distance;
            if (distance > 0)
            {
                m_stackFreeze.Deactivate();
            }
        }
    }

    public void SetFrozenStackHeight()
    {
        m_frozenStackHeight = m_stackManager.FrozenStackHeight();
    }

    public Vector3 GetPosition()
    {
        return this.transform.position;
    }

    public void SetMonsterActive(bool b_isActive)
    {
        m_isMonsterActive = b_isActive;
    }

    public void SetMonsterAirRotationMultiplier(float a_value)
    {
        m_monsterAirRotationMultiplier = a_value;
    }

    public void SetMonsterGroundRotationMultiplier(float a_value)
    {
        m_monsterGroundRotationMultiplier = a_value;
    }

    public void SetSoftLandingActive(bool b_isActive)
    {
        m_isSoftLandingActive = b_isActive;
    }

    /// <summary>
    /// Starts the timed stop. The target lies m_stopDistance ahead on x, so the time to stop is
    /// that distance divided by the current x velocity. For example, a distance of 20 at 10 units
    /// per second gives 2 seconds, which DoStopping counts down.
    /// </summary>
    public void SetRunComplete()
    {
        m_isStopping = true;
        m_initialVelocityX = GetVelocity().x;
        m_targetStopPosition = new Vector3(transform.position.x + m_stopDistance, transform.position.y, transform.position.z);
        m_timeToStop = (Vector3.Distance(transform.position, m_targetStopPosition) / m_initialVelocityX);
        m_currentStopTime = m_timeToStop;
        m_currentPopupTime = 0;
    }

    public void SetUpgradeLevel(WorkOrderData a_workOrderData)
    {
        SetEngineUpgradeLevel(a_workOrderData.CarEngineLevel);
        SetGripUpgradeLevel(a_workOrderData.CarGripLevel);
        SetHandlingUpgradeLevel(a_workOrderData.CarHandlingLevel);
        SetSuspensionUpgradeLevel(a_workOrderData.CarSuspensionLevel);
    }

    public void SetEngineUpgradeLevel(int a_level)
    {
        EngineUpgradeLevel = NormalizeUpgradeLevel(a_level);
        // The level is clamped first, so the data lookup always receives a value from 1 to the top
        // level.
        int motorSpeed = m_vehicleData.GetValueAtLevel(UpgradeType.Engine, EngineUpgradeLevel);
        m_motorSpeed = motorSpeed;
    }

    public void SetGripUpgradeLevel(int a_level)
    {
        GripUpgradeLevel = NormalizeUpgradeLevel(a_level);
        int grip = m_vehicleData.GetValueAtLevel(UpgradeType.Grip, GripUpgradeLevel);
        // The material object shared by the front collider is changed in place, and then both
        // wheels are pointed at it, so any other collider using that material gets the same
        // friction.
        PhysicsMaterial2D material = m_frontWheelCollider.sharedMaterial;
        material.friction = grip * c_hundredthMultiplier;
        m_frontWheelCollider.sharedMaterial = m_backWheelCollider.sharedMaterial = material;
    }

    public void SetSuspensionUpgradeLevel(int a_level)
    {
        SuspensionUpgradeLevel = NormalizeUpgradeLevel(a_level);
        int suspension = m_vehicleData.GetValueAtLevel(UpgradeType.Suspension, SuspensionUpgradeLevel);
        // The front wheel's suspension struct is copied with only the frequency replaced (for
        // example, 250 becomes 2.5 Hz) and written to all four wheel and axle joints, so they also
        // take the front wheel's damping and angle.
        JointSuspension2D jointSuspension2D = m_frontWheel.suspension;
        jointSuspension2D.frequency = suspension * c_hundredthMultiplier;
        m_backWheel.suspension = m_frontWheel.suspension = m_backWheelAxle.suspension = m_frontWheelAxle.suspension = jointSuspension2D;
    }

    public void SetHandlingUpgradeLevel(int a_level)
    {
        HandlingUpgradeLevel = NormalizeUpgradeLevel(a_level);
        int handling = m_vehicleData.GetValueAtLevel(UpgradeType.Handling, HandlingUpgradeLevel);
        // The handling value serves directly as the torque force used by AddTorque and, divided by
        // 5, as m_maxRotationSpeed.
        m_rotationForce = handling;
        m_maxRotationSpeed = handling / m_forceToSpeedDevider;
    }

    /// <summary>
    /// The message handlers ignore their payload and only set or clear the flags that UpdateMotor
    /// reads on the next fixed step.
    /// </summary>
    private void GasHandler(params object[] a_data)
    {
        Gas();
    }

    public void Gas()
    {
        m_isAccelerating = true;
    }

    private void BrakeHandler(params object[] a_data)
    {
        Brake();
    }

    public void Brake()
    {
        m_isBraking = true;
    }

    private void ReleaseGasHandler(params object[] a_data)
    {
        ReleaseGas();
    }

    public void ReleaseGas()
    {
        m_isAccelerating = false;
    }

    private void ReleaseBrakeHandler(params object[] a_data)
    {
        ReleaseBrake();
    }

    public void ReleaseBrake()
    {
        m_isBraking = false;
    }

    /// <summary>
    /// Only raises the flag; DoStopping then works from whatever timing values SetRunComplete last
    /// stored.
    /// </summary>
    public void Stop()
    {
        m_isStopping = true;
    }

    public Vector2 GetVelocity()
    {
        return m_rigidbody2D.velocity;
    }

    public Transform GetTransform()
    {
        return this.gameObject.transform;
    }

    /// <summary>
    /// Turning off simulation freezes bodies in place and keeps their velocities for UnPause.
    /// </summary>
    public void Pause()
    {
        foreach (Rigidbody2D rigidBody in m_rigidBodies)
        {
            rigidBody.simulated = false;
        }
    }

    public void UnPause()
    {
        foreach (Rigidbody2D rigidBody in m_rigidBodies)
        {
            // The axle bodies resume only if hydraulics are on, which matches the state
            // EnableHydraulics left them in.
            if (rigidBody == m_backWheelAxle.GetComponent<Rigidbody2D>() || rigidBody == m_frontWheelAxle.GetComponent<Rigidbody2D>())
            {
                rigidBody.simulated = m_areHydraulicsEnabled;
            }
            else
                rigidBody.simulated = true;
        }
    }

    public void Reset()
    {
        m_isBraking = false;
        m_isStopping = false;
        m_isAccelerating = false;
        m_isMonsterActive = false;
        m_isSoftLandingActive = false;

        // Bodies are put to sleep before the car is repaired and moved, then woken after every
        // transform is restored.
        Rigidbody2D[] rigidBodies = GetComponentsInChildren<Rigidbody2D>();
        foreach (Rigidbody2D rigidBody in rigidBodies)
        {
            rigidBody.Sleep();
        }

        RepairCar();

        // Zeroing the speed and torque of every child wheel joint's motor leaves no drive left
        // over from the last run.
        WheelJoint2D[] wheelJoints = GetComponentsInChildren<WheelJoint2D>();
        foreach (WheelJoint2D wheelJoint in wheelJoints)
        {
            JointMotor2D motor = wheelJoint.motor;
            motor.motorSpeed = 0;
            motor.maxMotorTorque = 0;
            wheelJoint.motor = motor;
        }

        this.transform.position = m_defaultPosition;
        this.transform.rotation = m_defaultRotation;

        m_roofRackTransform.position = m_roofrackPosition;
        m_roofRackTransform.rotation = m_roofrackRotation;

        m_beanHeadTransform.position = m_beanPosition;
        m_beanHeadTransform.rotation = m_beanRotation;

        foreach (Rigidbody2D rigidBody in rigidBodies)
        {
            rigidBody.WakeUp();
        }

        m_topper.transform.localPosition = m_topperInitialPosition;
        // Broadcasts the gas-up message to every subscriber, which also clears this vehicle's own
        // accelerating flag through ReleaseGasHandler.
        MakeTrailStop();

        // Ends the game-over braking handled in FixedUpdate; m_carMustBrakeToAStop is left as it
        // was.
        m_gameOverBraking = false;
    }

    private void MakeTrailStop()
    {
        MessageService msgService = ServiceLocator.GetService<MessageService>();
        msgService.Send("ON_GAS_UP");
    }

    private void UpdateMotor()
    {
        bool isMovingForward = IsMovingForward();
        bool isAutoCoasting = IsAutoCoasting();
        // Stopping overrides all input. Braking while moving forward, or while gas is also held,
        // locks the wheels; braking alone while not moving forward reverses; gas drives only until
        // auto-coast speed; anything else coasts.
        if (m_isStopping)
        {
            DoStopping();
        }
        else if (m_isBraking)
        {
            if (isMovingForward || m_isAccelerating)
            {
                DoBraking();
            }
            else if (!m_isAccelerating)
            {
                DoReversing();
            }
        }
        else if (m_isAccelerating && !isAutoCoasting)
        {
            DoAccelerating();
        }
        else
        {
            DoCoasting();
        }

        //Engine Rpm Sound
        bool b_isEngineRunning = (!m_isStopping && (m_isAccelerating || (m_isBraking && !isMovingForward)));
        bool b_isEngineThrottling = (!m_isStopping && m_isBraking && isMovingForward && (IsFrontWheelGrounded() || IsBackWheelGrounded()));
        m_engineRpmSound.UpdateMotorData(b_isEngineRunning, b_isEngineThrottling, m_rigidbody2D.velocity.magnitude);

        DoRotation();
    }

    public void BringCarToAStop()
    {
        m_vehicleCosmeticsApplicator.PlayerHasLost();
        // With both flags set, each fixed step runs StopCarAfterTimerOrLastPackage until the car
        // is halted.
        m_gameOverBraking = true;
        m_carMustBrakeToAStop = true;
    }

    private void StopCarAfterTimerOrLastPackage()
    {
        m_engineRpmSound.StopSound();
        // Acts only with both wheels on the road. Holding brake and gas together makes UpdateMotor
        // choose DoBraking whatever the direction, and once the speed is about zero the flags
        // clear and the velocity is pinned at zero on every later step.
        if (IsBackWheelGrounded() && IsFrontWheelGrounded())
        {
            if (m_carMustBrakeToAStop)
            {
                m_isBraking = true;
                m_isAccelerating = true;

                if (Mathf.Approximately(GetVelocity().magnitude, 0f))
                {
                    m_isBraking = false;
                    m_isAccelerating = false;
                    m_carMustBrakeToAStop = false;
                }
            }

            if (!m_carMustBrakeToAStop)
            {
                m_rigidbody2D.velocity = Vector2.zero;
            }
        }
    }

    private void UpdateGroundDistance()
    {
        // A 2-by-1 box cast straight down, with no distance limit, against the road layers only.
        RaycastHit2D raycast = Physics2D.BoxCast(m_raycastTransform.position, m_rayBoxSize, 0f, -Vector2.up, Mathf.Infinity, m_roadLayerMask);
        m_groundedDistance = raycast.distance;
    }

    private void LimitHeight()
    {
        if (m_groundedDistance > m_heightLimit)
        {
            if (m_rigidbody2D.velocity.y > 0)
            {
                m_rigidbody2D.AddForce(Vector2.down * m_heighLimitStrength);
            }
        }
    }

    private void SoftLanding()
    {
        if (!m_isSoftLandingActive)
        {
            return;
        }

        // Damping is applied each fixed step below the soft-landing height. For example, a fall
        // speed of -10 becomes -9 and then -8.1 until it rises above -5, and horizontal speed
        // above 8 loses 1 percent per step.
        if (m_groundedDistance < m_softLandingHeight)
        {
            Vector2 velocity = m_rigidbody2D.velocity;

            if (velocity.y < m_softLandingMax.y)
            {
                velocity.y *= m_dampFactor.y;
            }

            if (velocity.x > m_softLandingMax.x)
            {
                velocity.x *= m_dampFactor.x;
            }

            m_rigidbody2D.velocity = velocity;
        }

        // The wheel check runs even above the soft-landing height, so touching the road at any
        // height ends the soft landing.
        if (IsFrontWheelGrounded() || IsBackWheelGrounded())
        {
            m_isSoftLandingActive = false;
            if (SoftLanded != null)
            {
                SoftLanded();
            }
        }
    }

    private void DoRotation()
    {
        bool isFrontWheelGrounded = IsFrontWheelGrounded();
        bool isBackWheelGrounded = IsBackWheelGrounded();

        m_rotationDirection = 0;

        if (m_isAccelerating || m_isBraking)
        {
            // With one wheel down, gas over the back wheel tips the car forward and brake over the
            // front wheel tips it back. If both inputs are held and both cases match, brake wins
            // because it is checked last, and any other pairing leaves the direction at 0.
            if (isFrontWheelGrounded != isBackWheelGrounded)
            {
                if (isBackWheelGrounded && m_isAccelerating)
                {
                    m_rotationDirection = c_forwardsDirection;
                }
                if (isFrontWheelGrounded && m_isBraking)
                {
                    m_rotationDirection = c_backwardsDirection;
                }
                if (m_isMonsterActive)
                {
                    AddTorque(m_monsterGroundRotationMultiplier);
                }
                else
                {
                    AddTorque(m_oneWheelGroundRotationMultiplier);
                }
            }
            else if (!isFrontWheelGrounded && !isBackWheelGrounded)
            {
                // In the air, gas rotates the car backward and brake alone rotates it forward.
                if (m_isAccelerating)
                {
                    m_rotationDirection = c_backwardsDirection;
                }
                else
                {
                    m_rotationDirection = c_forwardsDirection;
                }

                // Close to the road, once the tilt passes the matching angle threshold, no torque
                // is added, so input cannot push the car further over.
                if (m_rotationDirection == c_backwardsDirection
                    && m_groundedDistance < c_minGroundDistance
                    && IsBackwardAngleThresholdReached())
                {
                    Debug.Log("Vehicle fell over");
                }
                else if (m_rotationDirection == c_forwardsDirection
                    && m_groundedDistance < c_minGroundDistance
                    && IsForwardAngleThresholdReached())
                {
                    Debug.Log("Vehicle fell over");
                }
                else
                {
                    if (m_isMonsterActive)
                    {
                        AddTorque(m_monsterAirRotationMultiplier);
                    }
                    else
                    {
                        AddTorque(1.0f);
                    }
                }
            }
        }
    }

    private void AddTorque(float a_multiplier)
    {
        // The result is per fixed step. For example, a direction of -1, a force of 300, a
        // multiplier of 0.5 and a step of 0.02 give a torque of -3. The angular velocity is then
        // held within ±m_maxAngularVelocity.
        float torque = m_rotationDirection * m_rotationForce * a_multiplier * Time.fixedDeltaTime;
        m_rigidbody2D.AddTorque(torque);
        m_rigidbody2D.angularVelocity = Mathf.Clamp(m_rigidbody2D.angularVelocity, -m_maxAngularVelocity, m_maxAngularVelocity);
    }

    private void DoBraking()
    {
        // Braking means a motor target speed of 0 on all four joints, so the motor torque resists
        // any wheel spin.
        m_backWheel.useMotor = m_backWheelAxle.useMotor = m_frontWheelAxle.useMotor = m_frontWheel.useMotor = true;
        JointMotor2D backMotor = m_backWheel.motor;
        backMotor.motorSpeed = 0;
        m_backWheel.motor = backMotor;
        JointMotor2D frontMotor = m_frontWheel.motor;
        frontMotor.motorSpeed = 0;
        m_frontWheel.motor = frontMotor;
        JointMotor2D backAxleMotor = m_backWheelAxle.motor;
        backAxleMotor.motorSpeed = 0;
        m_backWheelAxle.motor = backAxleMotor;
        JointMotor2D frontAxleMotor = m_frontWheelAxle.motor;
        frontAxleMotor.motorSpeed = 0;
        m_frontWheelAxle.motor = frontAxleMotor;
    }

    private void DoCoasting()
    {
        m_backWheel.useMotor = m_backWheelAxle.useMotor = m_frontWheelAxle.useMotor = m_frontWheel.useMotor = false;
    }

    private void DoReversing()
    {
        float velocity = c_backwardsDirection * m_motorSpeed;
        m_backWheel.useMotor = m_backWheelAxle.useMotor = m_frontWheelAxle.useMotor = m_frontWheel.useMotor = true;
        m_backWheel.motor = SetMotor(velocity, m_backWheel.motor);
        m_frontWheel.motor = SetMotor(velocity, m_frontWheel.motor);
        m_backWheelAxle.motor = SetMotor(velocity, m_backWheelAxle.motor);
        m_frontWheelAxle.motor = SetMotor(velocity, m_frontWheelAxle.motor);
    }

    private void DoAccelerating()
    {
        float newSpeed = c_forwardsDirection * m_motorSpeed;
        // Each motor starts from the joint's current speed, so the Lerp below ramps from how fast
        // the wheel actually spins rather than from a stale motor value.
        float prevFrontWheelJointJointSpeed = m_frontWheel.jointSpeed;
        float prevBackWheelJointJointSpeed = m_backWheel.jointSpeed;
        float prevFrontWheelAxleJointJointSpeed = m_frontWheelAxle.jointSpeed;
        float prevBackWheelAxleJointJointSpeed = m_backWheelAxle.jointSpeed;

        m_backWheel.useMotor = m_frontWheel.useMotor = m_backWheelAxle.useMotor = m_frontWheelAxle.useMotor = true;
        JointMotor2D backMotor = m_backWheel.motor;
        backMotor.motorSpeed = prevBackWheelJointJointSpeed;
        m_backWheel.motor = backMotor;
        JointMotor2D frontMotor = m_frontWheel.motor;
        frontMotor.motorSpeed = prevFrontWheelJointJointSpeed;
        m_frontWheel.motor = frontMotor;
        JointMotor2D backAxleMotor = m_backWheelAxle.motor;
        backAxleMotor.motorSpeed = prevBackWheelAxleJointJointSpeed;
        m_backWheelAxle.motor = backAxleMotor;
        JointMotor2D frontAxleMotor = m_frontWheelAxle.motor;
        frontAxleMotor.motorSpeed = prevFrontWheelAxleJointJointSpeed;
        m_frontWheelAxle.motor = frontAxleMotor;

        m_backWheel.motor = SetMotor(newSpeed, m_backWheel.motor);
        m_frontWheel.motor = SetMotor(newSpeed, m_frontWheel.motor);
        m_backWheelAxle.motor = SetMotor(newSpeed, m_backWheelAxle.motor);
        m_frontWheelAxle.motor = SetMotor(newSpeed, m_frontWheelAxle.motor);
    }

    private void DoStopping()
    {
        // Stopping proceeds only while active; FixedUpdate already returns early otherwise.
        if (!m_isActive) return;

        if (m_currentPopupTime > m_popupDelay)
        {
            DoBraking();
            if (Stopped != null)
            {
                Stopped();
            }
            return;
        }

        // The ratio falls from 1 toward 0 and below. Once it turns negative every body's velocity
        // is zeroed, and the step then still sets the body's x velocity from the curve.
        float lerpPercentage = m_currentStopTime / m_timeToStop;
        if (lerpPercentage < 0)
        {
            StopAllRigidbodies();
        }

        // The curve input runs from 0 to 1 as time passes. For example, an initial x velocity of
        // 10 and a curve value of 0.3 give a velocity of 3 here.
        float newVelocityX = m_decelerationCurve.Evaluate(1 - lerpPercentage) * m_initialVelocityX;
        Vector2 updatedVelocity = GetVelocity();
        updatedVelocity.x = newVelocityX;
        m_rigidbody2D.velocity = updatedVelocity;
        // Faster than 3 units per second the wheels are locked; at or below that they roll freely.
        if (updatedVelocity.x > 3)
        {
            DoBraking();
        }
        else
        {
            DoCoasting();
        }
        m_currentStopTime -= Time.deltaTime;
        m_currentPopupTime += Time.deltaTime;
    }

    private JointMotor2D SetMotor(float a_velocity, JointMotor2D a_motor)
    {
        JointMotor2D motor = a_motor;
        // Mathf.Lerp clamps its factor to 0..1. For example, with a step of 0.02 and
        // m_accelerationSeconds of 5 the factor is 0.1, so a motor at 0 heading for -1000 reaches
        // -100 after one step.
        motor.motorSpeed = Mathf.Lerp(motor.motorSpeed, a_velocity, Time.deltaTime * m_accelerationSeconds);
        motor.maxMotorTorque = m_motorTorque;
        return motor;
    }

    private bool IsAutoCoasting()
    {
        // Only the back wheel's joint speed is compared, using its magnitude, so the sign
        // convention of forward motion does not matter here.
        return Mathf.Abs(m_backWheel.jointSpeed) > (m_motorSpeed - (m_motorSpeed * m_autoCoastThreshold));
    }

    public bool IsMovingForward()
    {
        // Forward means an x velocity above 0.5; slower forward motion and any backward motion
        // count as not moving forward.
        return m_rigidbody2D.velocity.x > m_brakeThreshold;
    }

    public bool IsFrontWheelGrounded()
    {
        return m_frontWheelCollider.IsTouchingLayers(m_roadLayerMask);
    }
    public bool IsBackWheelGrounded()
    {
        return m_backWheelCollider.IsTouchingLayers(m_roadLayerMask);
    }

    // PUBLIC method for other classes to check if upside down
    public bool IsUpsideDownOnTheRoad()
    {
        if (!m_isActive)
        {
            return false;
        }
        return m_groundedDistance < c_minGroundDistance && Mathf.Abs(transform.rotation.z) > m_upsideDownAngleThreshold;
    }

    // Used to detemine when the car falls over backward
    public bool IsBackwardAngleThresholdReached()
    {
        return Mathf.Abs(transform.rotation.z) > m_backwardAngleThreshold;
    }
    // Used to detemine when the car falls over forward
    public bool IsForwardAngleThresholdReached()
    {
        return Mathf.Abs(transform.rotation.z) > m_forwardAngleThreshold;
    }

    private bool IsUpsideDownTimedOut()
    {
        // Once the time is reached this returns true on every call and stops accumulating, until
        // ResetUpsideDownTimeout clears it.
        if (m_currentUpsideDownTime >= m_upsideDownTimeoutSeconds)
        {
            return true;
        }
        m_currentUpsideDownTime += Time.deltaTime;
        return false;
    }

    private void ResetUpsideDownTimeout()
    {
        m_currentUpsideDownTime = 0f;
    }

    private void StopAllRigidbodies()
    {
        for (int i = 0; i < m_rigidBodies.Count; i++)
        {
            m_rigidBodies[i].velocity = Vector2.zero;
        }
    }

    private int NormalizeUpgradeLevel(int a_level)
    {
        // Levels clamp to 1 through Tiers × LevelsPerTier; with 3 tiers of 5 levels, 0 becomes 1
        // and 20 becomes 15. The upper clamp runs last, so a product below 1 wins over the lower
        // clamp.
        int maxLevel = m_vehicleData.Tiers * m_vehicleData.LevelsPerTier;

        int result = a_level;
        if (result < 1) { result = 1; }
        if (result > maxLevel) { result = maxLevel; }

        return result;
    }
    #region CarWreck

    public void WreckCar()
    {
        // Copies from an earlier wreck are destroyed first, so repeated wrecks keep at most one
        // copy per wheel.
        DestroyWheelCopies();

        // Velocity of the body at the wheel's local position. Only a wheel whose attach point
        // moves faster than m_minWreckVelocity is thrown off, so a gentle crash can leave both
        // wheels on.
        Vector2 frontWheelAttachVelocity = m_rigidbody2D.GetRelativePointVelocity(m_frontWheelCollider.transform.localPosition);
        if (frontWheelAttachVelocity.magnitude > m_minWreckVelocity)
        {
            m_frontWheelCopy = DetachWheel(m_frontWheelCollider, frontWheelAttachVelocity);
            m_engineSmoke.SetActive(true);
        }
        Vector2 backWheelAttachVelocity = m_rigidbody2D.GetRelativePointVelocity(m_backWheelCollider.transform.localPosition);
        if (backWheelAttachVelocity.magnitude > m_minWreckVelocity)
        {
            m_backWheelCopy = DetachWheel(m_backWheelCollider, backWheelAttachVelocity);
            m_engineSmoke.SetActive(true);
        }
    }

    private GameObject DetachWheel(CircleCollider2D wheelCollider, Vector2 velocity)
    {
        // The copy is created under the same parent, and the original wheel is hidden and loses
        // its collider. RepairCar undoes this, and the copy's body is launched with the
        // attach-point velocity.
        GameObject wheelCopy =
        Instantiate(wheelCollider.gameObject, wheelCollider.transform.parent);
        wheelCollider.enabled = false;
        wheelCollider.GetComponentInChildren<SpriteRenderer>().enabled = false;

        // A new material instance lets the copy bounce without changing the friction material the
        // real wheels share.
        PhysicsMaterial2D newMaterial =
        Instantiate(wheelCopy.GetComponent<CircleCollider2D>().sharedMaterial);
        newMaterial.bounciness = m_detachedWheelBounciness;
        wheelCopy.GetComponent<CircleCollider2D>().sharedMaterial = newMaterial;

        wheelCopy.GetComponent<Rigidbody2D>().velocity = velocity;
        wheelCopy.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Interpolate;

        wheelCopy.GetComponentInChildren<SpriteRenderer>().sortingOrder = c_wheelInFrontOrder;

        return wheelCopy;
    }

    private void RepairCar()
    {
        DestroyWheelCopies();

        m_frontWheelCollider.enabled = true;
        m_backWheelCollider.enabled = true;
        m_frontWheelCollider.GetComponentInChildren<SpriteRenderer>().enabled = true;
        m_backWheelCollider.GetComponentInChildren<SpriteRenderer>().enabled = true;
        m_engineSmoke.SetActive(false);
    }

    private void DestroyWheelCopies()
    {
        if (m_frontWheelCopy != null)
        {
            Destroy(m_frontWheelCopy);
            m_frontWheelCopy = null;
        }
        if (m_backWheelCopy != null)
        {
            Destroy(m_backWheelCopy);
            m_backWheelCopy = null;
        }
    }

    private void OnRoofRackCollision()
    {
        if (UpsideDown != null)
        {
            UpsideDown();
        }
    }

    #endregion

    #region Hydraulics

    public void EnableHydraulics(bool a_isEnabled)
    {
        // Switches between the plain wheel joints and the axle joints with their sliders. The flag
        // is also read by UnPause and UpdateSpringScale.
        m_areHydraulicsEnabled = a_isEnabled;

        m_backWheel.enabled = !a_isEnabled;
        m_frontWheel.enabled = !a_isEnabled;

        m_backWheelHydraulic.enabled = a_isEnabled;
        m_frontWheelHydraulic.enabled = a_isEnabled;
        m_backWheelAxle.enabled = a_isEnabled;
        m_frontWheelAxle.enabled = a_isEnabled;
        m_backWheelAxle.GetComponent<Rigidbody2D>().simulated = a_isEnabled;
        m_frontWheelAxle.GetComponent<Rigidbody2D>().simulated = a_isEnabled;

        m_backScissorSpringTransform.gameObject.SetActive(a_isEnabled);
        m_frontScissorSpringTransform.gameObject.SetActive(a_isEnabled);

        UpdateSpringScale();
    }

    public void ExtendHydraulics()
    {
        EnableHydraulics(true);

        // A positive slider motor speed pushes the axles out along the sliders, using the joints'
        // existing motor torque.
        JointMotor2D backMotor = m_backWheelHydraulic.motor;
        JointMotor2D frontMotor = m_frontWheelHydraulic.motor;
        backMotor.motorSpeed = m_hydraulicExtendMotorSpeed;
        frontMotor.motorSpeed = m_hydraulicExtendMotorSpeed;
        m_backWheelHydraulic.motor = backMotor;
        m_frontWheelHydraulic.motor = frontMotor;
    }

    public void RetractHydraulics(bool a_isInstantReset = false)
    {
        JointMotor2D backMotor = m_backWheelHydraulic.motor;
        JointMotor2D frontMotor = m_frontWheelHydraulic.motor;
        backMotor.motorSpeed = m_hydraulicRetractMotorSpeed;
        frontMotor.motorSpeed = m_hydraulicRetractMotorSpeed;
        m_backWheelHydraulic.motor = backMotor;
        m_frontWheelHydraulic.motor = frontMotor;

        // An instant reset snaps each axle to its slider anchor and turns hydraulics off, instead
        // of waiting for the retract motor.
        if (a_isInstantReset)
        {
            m_backWheelAxle.transform.localPosition = m_backWheelHydraulic.anchor;
            m_frontWheelAxle.transform.localPosition = m_frontWheelHydraulic.anchor;
            EnableHydraulics(false);
        }
    }

    public float GetHydraulicExtendPercentage(bool a_isBackWheel)
    {
        SliderJoint2D hydraulic = a_isBackWheel ? m_backWheelHydraulic : m_frontWheelHydraulic;
        // Fraction of the slider's upper limit reached. For example, a translation of 0.6 with a
        // max of 1.2 gives 0.5.
        return hydraulic.jointTranslation / hydraulic.limits.max;
    }

    public void SetWheelsInFront(bool a_isInfront)
    {
        m_backWheelCollider.GetComponentInChildren<SpriteRenderer>().sortingOrder = a_isInfront ? c_wheelInFrontOrder : c_wheelBehindOrder;
        m_frontWheelCollider.GetComponentInChildren<SpriteRenderer>().sortingOrder = a_isInfront ? c_wheelInFrontOrder : c_wheelBehindOrder;
    }

    private void UpdateSpringScale()
    {
        if (m_areHydraulicsEnabled)
        {
            float backScale = m_backWheelHydraulic.jointTranslation / m_backWheelHydraulic.limits.max;
            float frontScale = m_frontWheelHydraulic.jointTranslation / m_frontWheelHydraulic.limits.max;

            // Scale goes from the minimum at zero travel up to the slider's max limit at full
            // travel. For example, a minimum of 0.25, a max of 1.25 and a fraction of 0.4 give
            // 0.65.
            float x_scale = m_scissorSpringMinScale + (m_backWheelHydraulic.limits.max - m_scissorSpringMinScale) * backScale;
            float b_scale = m_scissorSpringMinScale + (m_frontWheelHydraulic.limits.max - m_scissorSpringMinScale) * frontScale;

            m_backScissorSpringTransform.localScale = new Vector3(1, x_scale, 1);
            m_frontScissorSpringTransform.localScale = new Vector3(1, b_scale, 1);
        }
    }
    #endregion
}
