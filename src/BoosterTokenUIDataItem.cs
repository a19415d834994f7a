/*
 * Plain data holder for booster token display: a wait-time string, a token count and a full-tokens
 * flag.
 */
using UnityEngine;

public class BoosterTokenUIDataItem {

    #region Fields

    public string TimeToWait;
    public int Tokens;
    public bool HasFullBoosterTokens;
    #endregion
}
