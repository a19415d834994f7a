/*
 * Bean consumable listed under the handling upgrade token editor category.
 */
using System;
    
[Serializable]
public class TokenHandlingConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Tokens/HandlingUpgradeToken";
}
