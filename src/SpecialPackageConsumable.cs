/*
 * Bean consumable listed under the SpecialPackage currencies editor category.
 */
using System;

[Serializable]
public class SpecialPackageConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Currencies/SpecialPackage";
}
