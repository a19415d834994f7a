using System;
using UnityEngine;

/// <summary>
/// One package of the vehicle's stack. It reports touching the road or the ground, and pops (hides)
/// after a delay once lost.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Package : MonoBehaviour
{
    /// <summary>
    /// Raised on every contact with the road layer or a ground-tagged object, such as a bridge.
    /// </summary>
    public event Action<Package> OnGroundCollision;

    [SerializeField] private float m_height = 1f;
    [SerializeField] private GameObject m_frozenEffect;

    private int m_roadLayerMask;

    public float Height { get { return m_height; } }

    private void Awake()
    {
        m_roadLayerMask = LayerMask.GetMask(GameConstants.ROADMASK);
    }

    public void FreezeAnimationActive(bool a_isActive)
    {
        m_frozenEffect.SetActive(a_isActive);
    }

    /// <summary>
    /// Hides the package after the delay; the name passed to Invoke must match DelayedPackagePop.
    /// </summary>
    public void Pop(float a_delay)
    {
        Invoke(GameConstants.DELAYED_PACKAGE_POP, a_delay);
    }

    private void DelayedPackagePop()
    {
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D a_collider)
    {
        bool temp_isGround = ((1 << a_collider.gameObject.layer) & m_roadLayerMask) != 0 || a_collider.CompareTag(GameConstants.GROUND);
        if (temp_isGround && OnGroundCollision != null)
        {
            OnGroundCollision(this);
        }
    }
}
