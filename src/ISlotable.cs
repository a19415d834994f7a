/*
 * Items carry a work order id that can be both read and set.
 */
using UnityEngine;

public interface ISlotable
{
    string WorkOrderID
    {
        get;
        set;
    }
}
