/*
 * Serializable pairing of a work order id with its use count.
 */
using System;

[Serializable]
public class WorkOrderRecord
{
    public string WorkOrderId;
    public int UseCount;
}
