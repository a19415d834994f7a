/*
 * Plain data describing one area for a UI list: identity, game item, lock state and unlock level,
 * name and localised name, gold cost and image.
 */
using UnityEngine;

public class AreaUIDataItem
{
    public string ID;
    public GCGameItemBase GameItem;
    public LockState LockState;
    public int UnlockLevel;
    public string Name;
    public I2.Loc.LocalizedString LocalisedName;
    public int GoldCost;
    public Sprite UiImage;
}
