/*
 * Bean consumable listed under the engine upgrade token editor category.
 */
using System;
    
[Serializable]
public class TokenEngineConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName => "Tokens/EngineUpgradeToken";
}
