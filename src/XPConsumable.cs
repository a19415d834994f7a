/*
 * Bean consumable listed under the XP currencies editor category.
 */
using System;
    
[Serializable]
public class XPConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Currencies/XP";
}
