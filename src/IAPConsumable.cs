/*
 * Bean consumable store item with a serialized discount field that defaults to 60.
 */
using System;
    
[Serializable]
public class IAPConsumable : BeanConsumableGameItem
{
    public int m_discount = 60;

    public override string EditorItemTypeName => "IAPitems/StoreItem";
}
