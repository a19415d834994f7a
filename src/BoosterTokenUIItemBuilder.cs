using UnityEngine;

/// <summary>
/// Builds the booster token view data: the tokens held, the time to the next one (or the full
/// message) and whether the timed tokens are full.
/// </summary>
public class BoosterTokenUIItemBuilder : MonoBehaviour
{
    public BoosterTokenUIDataItem GetBoosterTokenUiItem(int a_tokens, string a_timeToWait, bool a_hasFullBoosterTokens)
    {
        return new BoosterTokenUIDataItem
        {
            Tokens = a_tokens,
            TimeToWait = a_timeToWait,
            HasFullBoosterTokens = a_hasFullBoosterTokens
        };
    }
}
