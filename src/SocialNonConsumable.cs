/*
 * Non-consumable game item type listed under the Social editor category.
 */
using System;
    
[Serializable]
public class SocialNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Social";
}
