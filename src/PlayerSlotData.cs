/*
 * Serializable state of one player slot: it holds either a work order id or a timer start time,
 * with an empty string and zero meaning unset, plus a separate special-package index.
 */
using System;

[Serializable]
public class PlayerSlotData
{
    [UnityEngine.SerializeField] private long m_startTime;
    [UnityEngine.SerializeField] private string m_workOrderId;

    // Special package
    [UnityEngine.SerializeField] private bool m_hasSpecialPackage;
    [UnityEngine.SerializeField] private int m_specialPackageIndex;

    public PlayerSlotData()
    {
        // Starts empty; the special-package fields keep their defaults (false, 0) rather than the
        // -1 that ClearSpecialPackage sets.
        SetUnavailable();
    }

    public long StartTime
    {
        get { return m_startTime; }
        private set { m_startTime = value; }
    }

    public string WorkOrderId
    {
        get { return m_workOrderId; }
        private set { m_workOrderId = value; }
    }

    public void SetWorkOrder(string a_workOrderId)
    {
        // SetWorkOrder and SetTimer each clear the other field, so after either call at most one
        // of IsWorkOrder and IsTimer is true.
        StartTime = 0;
        WorkOrderId = a_workOrderId;
    }

    public void SetTimer(long a_startTime)
    {
        StartTime = a_startTime;
        WorkOrderId = String.Empty;
    }

    public void SetUnavailable()
    {
        StartTime = 0;
        WorkOrderId = String.Empty;
    }

    public bool IsWorkOrder()
    {
        // Compared against String.Empty, so a null id counts as a work order and makes IsEmpty
        // false.
        return WorkOrderId != String.Empty;
    }

    public bool IsTimer()
    {
        return StartTime != 0;
    }

    public bool IsEmpty()
    {
        return (StartTime == 0 && WorkOrderId == String.Empty);
    }

    public bool HasSpecialPackage
    {
        get { return m_hasSpecialPackage; }
    }

    public int SpecialPackageIndex
    {
        get { return m_specialPackageIndex; }
    }

    public void SetSpecialPackage(int a_specialPackageIndex)
    {
        m_hasSpecialPackage = true;
        m_specialPackageIndex = a_specialPackageIndex;
    }

    public void ClearSpecialPackage()
    {
        m_hasSpecialPackage = false;
        m_specialPackageIndex = -1;
    }
}
