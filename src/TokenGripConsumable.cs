/*
 * Bean consumable listed under the grip upgrade token editor category.
 */
using System;
    
[Serializable]
public class TokenGripConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Tokens/GripUpgradeToken";
}
