/*
 * Asset holding the work order list and answering queries over it: by ID through a dictionary
 * built on first use, by level range, by environment, and a combined query for choosing orders.
 * GetOrdersQuery filters by level and environment, falls back to level alone when nothing matches,
 * drops excluded orders, sorts by recorded use count and trims to the requested number. AddOrder
 * and RemoveOrder change the list directly and leave the ID dictionary as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;
using UnityEngine;


[Serializable]
[CreateAssetMenu(fileName = "WorkOrderRepository", menuName = "Data/WorkOrderRepository")]
public class WorkOrderRepository : ScriptableObject
{
    public List<WorkOrderData> m_orders;

    private Dictionary<String, WorkOrderData> m_cachedWorkOrderDictionary;

    public WorkOrderData GetTutorialWorkOrder()
    {
        return GetOrderByID(GameConstants.TUTORIAL_WORKORDER_ID);
    }
    public List<WorkOrderData> GetAllOrders()
    {
        // Returns the stored list itself, so callers that change it change the repository.
        return m_orders;
    }
    public List<WorkOrderData> GetOrdersByLevel(int a_level)
    {
        var temp_WorkOrders = new List<WorkOrderData>();

        for (int i = 0; i < m_orders.Count; i++)
        {
            var temp_Order = m_orders[i];

            // Both bounds are inclusive: an order with MinLevel 3 and MaxLevel 5 matches levels 3,
            // 4 and 5.
            if (temp_Order.MinLevel <= a_level && temp_Order.MaxLevel >= a_level)
            {
                temp_WorkOrders.Add(temp_Order);
            }
        }

        return temp_WorkOrders;
    }

    public WorkOrderData GetOrderByID(String a_id)
    {
        // Built only when missing or empty, so orders added afterwards are not found by ID.
        if (m_cachedWorkOrderDictionary == null || m_cachedWorkOrderDictionary.Count == 0)
        {
            CreateCachedMapDictionary();
        }

        // An ID with no order throws KeyNotFoundException.
        return m_cachedWorkOrderDictionary[a_id];
    }

    public List<WorkOrderData> GetOrdersByEnvironment(EnvironmentType a_environmentType)
    {
        var temp_WorkOrders = new List<WorkOrderData>();

        for (int i = 0; i < m_orders.Count; i++)
        {
            WorkOrderData temp_Order = m_orders[i];
            if (temp_Order.EnvironmentType == a_environmentType)
            {
                temp_WorkOrders.Add(temp_Order);
            }
        }

        return temp_WorkOrders;
    }
    public List<WorkOrderData> GetOrdersQuery(int a_playerLevel, EnvironmentType a_environmentType, int a_numOrders,
        List<WorkOrderRecord> a_workOrderRecords, List<WorkOrderData> a_workOrdersToExclude = null)
    {
        var temp_workOrders = new List<WorkOrderData>();
        for (int i = 0; i < m_orders.Count; i++)
        {
            var temp_Order = m_orders[i];

            if (temp_Order.MinLevel <= a_playerLevel && temp_Order.MaxLevel >= a_playerLevel &&
               temp_Order.EnvironmentType == a_environmentType)
            {
                temp_workOrders.Add(temp_Order);
            }
        }
        
        if (temp_workOrders.Count < 1)
        {
            // When no order fits both level and environment, any environment is allowed; the
            // result can still be empty.
            temp_workOrders = GetOrdersByLevel(a_playerLevel);
        }

        if (a_workOrdersToExclude != null)
        {
            for (int i = 0; i < a_workOrdersToExclude.Count; i++)
            {
                if (temp_workOrders.Contains(a_workOrdersToExclude[i]))
                {
                    // WorkOrderData does not override equality, so exclusion matches the same
                    // object instances, and Remove drops only the first occurrence.
                    temp_workOrders.Remove(a_workOrdersToExclude[i]);
                }
            }
        }

        // OrderBy is a stable sort, so ties keep list order, and orders without a record count as
        // 0 uses. Uses A=2, B=0, C=2 sort to B, A, C.
        temp_workOrders = temp_workOrders.OrderBy(a_order => GetUsageCountForWorkOrder(a_order.ID, a_workOrderRecords)).ToList();

        if (temp_workOrders.Count > a_numOrders)
        {
            // Keeps the least-used a_numOrders; 0 gives an empty list and a negative count makes
            // GetRange throw.
            temp_workOrders = temp_workOrders.GetRange(0, a_numOrders);
        }
        return temp_workOrders;
    }

    public void AddOrder(WorkOrderData a_order)
    {
        m_orders.Add(a_order);
    }

    public void RemoveOrder(WorkOrderData a_order)
    {
        m_orders.Remove(a_order);
    }

    private void CreateCachedMapDictionary()
    {
        m_cachedWorkOrderDictionary = new Dictionary<string, WorkOrderData>();

        foreach (WorkOrderData workOrderDataItem in m_orders)
        {
            // Two orders sharing an ID make Add throw while the dictionary is being built.
            m_cachedWorkOrderDictionary.Add(workOrderDataItem.ID, workOrderDataItem);
        }
    }

    private int GetUsageCountForWorkOrder(string a_workOrderId, List<WorkOrderRecord> a_workOrderRecords)
    {
        // Null records count as zero uses; when several records share an ID, the first record's
        // count is returned.
        if (a_workOrderRecords != null)
        {
            for (int i = 0; i < a_workOrderRecords.Count; i++)
            {
                if (a_workOrderRecords[i].WorkOrderId == a_workOrderId)
                {
                    return a_workOrderRecords[i].UseCount;
                }
            }
        }

        return 0;
    }
}
