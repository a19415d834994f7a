using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the package stack on the vehicle from a Stack, joins the packages with StackData's joint
/// tuning and keeps track of the packages still on the vehicle.
/// </summary>
public class StackManager : MonoBehaviour
{
    /// <summary>
    /// Raised when a package touches the ground and none is left on the vehicle.
    /// </summary>
    public event Action LastPackageHitFloor;

    [SerializeField] private StackData m_stackData;
    [SerializeField] private VehicleManager m_vehicleManager;
    /// <summary>
    /// The point on the roof rack the bottom package sits on; the stack rises along its up axis.
    /// </summary>
    [SerializeField] private Transform m_stackOrigin;
    /// <summary>
    /// Indexed by package type: 0 to 2, then 3 to 5 for their special versions.
    /// </summary>
    [SerializeField] private List<Package> m_packagePrefabs;
    [SerializeField] private float m_packagePopDelay = 1f;

    /// <summary>
    /// Every package spawned for this run, lost ones included.
    /// </summary>
    private readonly List<Package> m_packages = new List<Package>();
    private readonly List<Package> m_activeStackPackages = new List<Package>();
    private Package m_specialPackage;
    private bool m_isFrozen;
    private bool m_isBreakForceSet;

    /// <summary>
    /// The packages still on the vehicle, bottom first.
    /// </summary>
    public List<Package> ActiveStackPackages { get { return m_activeStackPackages; } }

    public bool IsStackEnhanced { get; private set; }

    public bool HasSpecialPackage { get { return m_specialPackage != null; } }

    /// <summary>
    /// The package at a_specialPackageIndex is the special one (its type offset by
    /// SPECIAL_PACKAGE_OFFSET); -1 means none. Joints stay unbreakable until SetBreakForceDelay
    /// has passed.
    /// </summary>
    public void SetupStack(Stack a_stack, int a_specialPackageIndex)
    {
        Reset();
        float temp_height = 0f;
        for (int i = 0; i < a_stack.Packages.Count; i++)
        {
            int temp_type = a_stack.Packages[i] + (i == a_specialPackageIndex ? GameConstants.SPECIAL_PACKAGE_OFFSET : 0);
            Package temp_prefab = m_packagePrefabs[temp_type];
            Vector3 temp_position = m_stackOrigin.position + m_stackOrigin.up * (temp_height + temp_prefab.Height * 0.5f);
            Package temp_package = Instantiate(temp_prefab, temp_position, m_stackOrigin.rotation, transform);
            temp_height += temp_prefab.Height;

            temp_package.gameObject.AddComponent<FixedJoint2D>();
            temp_package.OnGroundCollision += PackageGroundCollisionHandler;
            m_packages.Add(temp_package);
            if (i == a_specialPackageIndex)
            {
                m_specialPackage = temp_package;
            }
        }

        m_activeStackPackages.AddRange(m_packages);
        SetJoints(m_vehicleManager);
        Invoke(GameConstants.DELAYED_SET_PACKAGE_BREAK_FORCE, m_stackData.SetBreakForceDelay);
    }

    public void Reset()
    {
        CancelInvoke();
        foreach (Package temp_package in m_packages)
        {
            Destroy(temp_package.gameObject);
        }

        m_packages.Clear();
        m_activeStackPackages.Clear();
        m_specialPackage = null;
        IsStackEnhanced = m_isFrozen = m_isBreakForceSet = false;
    }

    public void Pause()
    {
        SetSimulated(false);
    }

    public void UnPause()
    {
        SetSimulated(true);
    }

    /// <summary>
    /// Joins every package straight to the vehicle, rigid and unbreakable, until ThawStack.
    /// </summary>
    public void FreezeStack(VehicleManager a_vehicleManager)
    {
        m_isFrozen = true;
        SetJoints(a_vehicleManager);
    }

    /// <summary>
    /// Chains the packages again, each on the one below and the bottom one on the vehicle.
    /// </summary>
    public void ThawStack(VehicleManager a_vehicleManager)
    {
        m_isFrozen = false;
        SetJoints(a_vehicleManager);
    }

    /// <summary>
    /// Height of the packages still on the vehicle.
    /// </summary>
    public float FrozenStackHeight()
    {
        return m_activeStackPackages.Sum(a_package => a_package.Height);
    }

    /// <summary>
    /// Height of the whole stack as it was set up; 0 before any.
    /// </summary>
    public float GetStackHeight()
    {
        return m_packages.Sum(a_package => a_package.Height);
    }

    /// <summary>
    /// While enhanced (a booster running) the joints take StackData's per-joint stiffness and break
    /// forces instead of the curve between the minimum and maximum.
    /// </summary>
    public void ToggleEnhancedStack(bool a_isEnhanced)
    {
        IsStackEnhanced = a_isEnhanced;
        SetJoints(m_vehicleManager);
    }

    /// <summary>
    /// Lets go of every joint so the packages fall off at game over.
    /// </summary>
    public void GameOverToppleStack()
    {
        foreach (Package temp_package in m_activeStackPackages)
        {
            temp_package.GetComponent<FixedJoint2D>().enabled = false;
        }
    }

    /// <summary>
    /// The packages still on the vehicle.
    /// </summary>
    public int GetDeliveredPackageCount()
    {
        return m_activeStackPackages.Count;
    }

    public int GetInitialPackageCount()
    {
        return m_packages.Count;
    }

    public bool StillHasSpecialPackage()
    {
        return m_activeStackPackages.Contains(m_specialPackage);
    }

    public Stack GetStackByID(string a_id)
    {
        return m_stackData.GetStackByID(a_id);
    }

    /// <summary>
    /// A top package tipped past AngleReleaseThreshold is let go if it is still tipped
    /// AngleReleaseDelay seconds later.
    /// </summary>
    private void Update()
    {
        if (IsTopPackageTipped() && !IsInvoking(GameConstants.DELAYED_REMOVE_TOP_PACKAGE))
        {
            Invoke(GameConstants.DELAYED_REMOVE_TOP_PACKAGE, m_stackData.AngleReleaseDelay);
        }
    }

    private void DelayedRemoveTopPackage()
    {
        if (IsTopPackageTipped())
        {
            ReleasePackage(m_activeStackPackages[m_activeStackPackages.Count - 1]);
        }
    }

    private void DelayedSetPackageBreakForce()
    {
        m_isBreakForceSet = true;
        SetJoints(m_vehicleManager);
    }

    /// <summary>
    /// The top package's angle in degrees against the package below it, or the vehicle when it is
    /// the last one. Never tipped while frozen.
    /// </summary>
    private bool IsTopPackageTipped()
    {
        int temp_count = m_activeStackPackages.Count;
        if (m_isFrozen || temp_count == 0)
        {
            return false;
        }

        Transform temp_below = temp_count > 1 ? m_activeStackPackages[temp_count - 2].transform : m_vehicleManager.transform;
        return Vector3.Angle(m_activeStackPackages[temp_count - 1].transform.up, temp_below.up) > m_stackData.AngleReleaseThreshold;
    }

    /// <summary>
    /// A package touching the ground has left the vehicle; it pops after m_packagePopDelay.
    /// </summary>
    private void PackageGroundCollisionHandler(Package a_package)
    {
        ReleasePackage(a_package);
        a_package.Pop(m_packagePopDelay);
        if (m_activeStackPackages.Count == 0 && LastPackageHitFloor != null)
        {
            LastPackageHitFloor();
        }
    }

    private void ReleasePackage(Package a_package)
    {
        a_package.GetComponent<FixedJoint2D>().enabled = false;
        m_activeStackPackages.Remove(a_package);
        SetJoints(m_vehicleManager);
    }

    /// <summary>
    /// Joint i counts up from 0 at the bottom; the curve is read from 0 (bottom) to 1 (top), for
    /// example Lerp(MinStiffness, MaxStiffness, JointCurve(0.5)) halfway up.
    /// </summary>
    private void SetJoints(VehicleManager a_vehicleManager)
    {
        int temp_count = m_activeStackPackages.Count;
        for (int i = 0; i < temp_count; i++)
        {
            FixedJoint2D temp_joint = m_activeStackPackages[i].GetComponent<FixedJoint2D>();
            float temp_curveValue = m_stackData.JointCurve.Evaluate(i / Mathf.Max(1f, temp_count - 1f));
            float temp_stiffness = IsStackEnhanced ? GetJointValue(m_stackData.JointStiffness, i) : Mathf.Lerp(m_stackData.MinStiffness, m_stackData.MaxStiffness, temp_curveValue);
            float temp_breakForce = IsStackEnhanced ? GetJointValue(m_stackData.JointBreakForce, i) : Mathf.Lerp(m_stackData.MinBreakForce, m_stackData.MaxBreakForce, temp_curveValue);

            temp_joint.connectedBody = m_isFrozen || i == 0 ? a_vehicleManager.RigidBody2d : m_activeStackPackages[i - 1].GetComponent<Rigidbody2D>();
            temp_joint.dampingRatio = m_stackData.Damping;
            // A frequency of 0 makes a fixed joint fully rigid.
            temp_joint.frequency = m_isFrozen ? 0f : temp_stiffness;
            temp_joint.breakForce = m_isFrozen || !m_isBreakForceSet ? Mathf.Infinity : temp_breakForce;
        }
    }

    /// <summary>
    /// Joints past the end of the list take its last value.
    /// </summary>
    private static float GetJointValue(int[] a_values, int a_index)
    {
        return a_values[Mathf.Min(a_index, a_values.Length - 1)];
    }

    private void SetSimulated(bool a_isSimulated)
    {
        foreach (Package temp_package in m_packages)
        {
            temp_package.GetComponent<Rigidbody2D>().simulated = a_isSimulated;
        }
    }
}
