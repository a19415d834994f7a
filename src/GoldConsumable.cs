/*
 * Bean consumable listed under the Gold currencies editor category.
 */
using System;
    

[Serializable]
public class GoldConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Currencies/Gold";
}
