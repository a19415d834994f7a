/*
 * Plain data for a timer slot. It implements ISlotable through WorkOrderID and carries route and
 * run IDs, the game item, a background image, top and bottom texts for a work board panel, and the
 * wait time as text.
 */
using UnityEngine;

public class TimerSlotUIDataItem : ISlotable
{

  public string RouteID;
  public string RunID;

  public string WorkOrderID { get; set; }

  public GCGameItemBase GameItem;
  public Sprite TimerBackgroundImage;
  public string WorkBoardRightPanelTopText;
  public string WorkBoardRightPanelBottomText;
  public string TimeToWait;
  public TimerSlotUIDataItem() { }
}
