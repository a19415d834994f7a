/*
 * Pairs an upgrade's UI data with a RectTransform used for a popup.
 */
using UnityEngine;

public class UpgradePopupUIDataItem
{
  public UpgradeUIDataItem UpgradeUIDataItem;
  public RectTransform RectTransform;
}
