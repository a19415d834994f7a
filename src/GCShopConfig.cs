using System.Collections.Generic;

/// <summary>
/// Serializable so the ID list can be loaded with the config data.
/// </summary>
[System.Serializable]
public class GCShopConfig : GCConfigDataBase
{
    /// <summary>
    /// Ids of the items in the IAP screens
    /// </summary>
    public List<string> m_shopItemIDs;
}
