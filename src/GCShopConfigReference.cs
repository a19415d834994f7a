using System;

/// <summary>
/// Points at a shop config of GameItemsConfig by its ID.
/// </summary>
[Serializable]
public class GCShopConfigReference
{
    public string m_configID;
}
