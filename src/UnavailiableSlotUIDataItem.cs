/*
 * Plain data for a slot not yet usable. It implements ISlotable through WorkOrderID and carries
 * route and run IDs, the slot item, its work order state and unlock level.
 */
using UnityEngine;

public class UnavailiableSlotUIDataItem : ISlotable
{
  public string WorkOrderID { get; set; }

  public string RouteID;
  public string RunID;

  public OrderBoardSlotNonConsumable GameItem;

  public WorkOrderState WorkOrderState;
  public int UnlockLevel;

}
