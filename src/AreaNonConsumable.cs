/*
 * Non-consumable game item type listed under the Areas editor category.
 */
using System;

[Serializable]
public class AreaNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Areas";
}
