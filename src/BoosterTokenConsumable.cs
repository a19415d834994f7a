/*
 * Bean consumable listed under the BoosterToken currencies editor category.
 */
using System;
    
[Serializable]
public class BoosterTokenConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Currencies/BoosterToken";
}
