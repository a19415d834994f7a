/*
 * Bean consumable listed under the LostPackage currencies editor category.
 */
using System;
    
[Serializable]
public class LostPackageConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Currencies/LostPackage";
}
