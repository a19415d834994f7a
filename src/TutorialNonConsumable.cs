/*
 * Non-consumable game item type listed under the Tutorial editor category.
 */
using System;
    
[Serializable]
public class TutorialNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Tutorial";
}
