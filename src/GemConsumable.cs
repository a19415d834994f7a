/*
 * Bean consumable listed under the Gems currencies editor category.
 */
using System;

[Serializable]
public class GemConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Currencies/Gems";
}
