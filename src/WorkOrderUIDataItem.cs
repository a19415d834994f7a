/*
 * Plain data for one work order card, implementing ISlotable through WorkOrderID. It carries state
 * and unlock level, name, stack, delivery time and gold value, several card sprites, a completion
 * flag, environment text, and whether there is a special package and its index.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkOrderUIDataItem : ISlotable
{ 
  public string WorkOrderID { get; set; }

  public GCGameItemBase GameItem;
  public WorkOrderState WorkOrderState;
  public int UnlockLevel;
  public string Name;
  public Sprite UiImage;
  public Stack Stack;
  public int DeliveryTime;
  public int GoldValue;
  public Sprite PinSprite;
  public Sprite CharacterSprite;
  public Sprite RequestCardSprite;
  public Sprite GoldenRequestCardSprite;
  public Sprite StampSprite;
  public bool CompletedInARun;
  public string EnvironmentString;
  public bool HasSpecialPackage;
  public int SpecialPackageIndex;

}
