/*
 * Booster that ties a balloon to each package currently in the stack. Activate spawns one balloon
 * per entry in StackManager.ActiveStackPackages, places it on the package and links its
 * DistanceJoint2D to the package's Rigidbody2D. Deactivate destroys those balloons. Because it
 * reports no internal deactivation, the launcher ends it once GetDuration has elapsed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BalloonStack : MonoBehaviour, IActiveBooster
{
    [SerializeField] private GameObject m_balloonPrefab;
    [SerializeField] private StackManager m_stackManager;
    [SerializeField] private GameBalanceData m_gameBalanceData;

    private float m_durationInSeconds;
    private bool m_isActive;
    private float m_timeCounter;
    private List<GameObject> m_balloonList;

    private void Awake()
    {
        SetBoosterValues();
    }

    private void SetBoosterValues()
    {
        m_durationInSeconds = m_gameBalanceData.BalloonStackDurationSeconds;
    }

    public void Reset()
    {
        m_isActive = false;
    }

    public void Activate(float a_boosterPowerPercentage)
    {
        // Reloads the duration so balance data changed after Awake still applies. The power
        // percentage is not used by this booster.
        SetBoosterValues();

        m_timeCounter = 0f;
        m_isActive = true;
        // Each activation starts a new list, so Deactivate destroys only the balloons spawned by
        // the latest Activate.
        m_balloonList = new List<GameObject>();

        var l_activeStackPackages = m_stackManager.ActiveStackPackages;
        foreach (var l_package in l_activeStackPackages)
        {
            var l_balloonGameObject = Instantiate(m_balloonPrefab);
            l_balloonGameObject.transform.position = l_package.transform.position;
            var l_distanceJoint = l_balloonGameObject.GetComponent<DistanceJoint2D>();
            l_distanceJoint.connectedBody = l_package.gameObject.GetComponent<Rigidbody2D>();
            m_balloonList.Add(l_balloonGameObject);
        }
    }

    public void Deactivate()
    {
        m_isActive = false;

        // The list is null until the first Activate, so a Deactivate before any activation only
        // clears the flag.
        if (m_balloonList == null)
        {
            return;
        }
        
        foreach (var l_balloon in m_balloonList)
        {
            Destroy(l_balloon);
        }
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
}
