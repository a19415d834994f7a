/*
 * Non-consumable item type listed under the RemoveAds IAP items editor category.
 */
using System;
    
[Serializable]
public class RemoveAdsNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "IAPitems/RemoveAds";
}
