using System;

/// <summary>
/// Base of a config entry that is looked up by its ID (see GCShopConfigReference).
/// </summary>
[Serializable]
public class GCConfigDataBase
{
    public string m_configID;
}
