/*
 * Bean consumable listed under the BoosterMachine currencies editor category.
 */
using System;
    
[Serializable]
public class BoosterMachineConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Currencies/BoosterMachine";
}
