/*
 * Bean consumable listed under the suspension upgrade token editor category.
 */
using System;
    
[Serializable]
public class TokenSuspensionConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Tokens/SuspensionUpgradeToken";
}
