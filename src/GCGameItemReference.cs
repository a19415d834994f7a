using System;

/// <summary>
/// Points at a game item of GameItemsConfig by its ID.
/// </summary>
[Serializable]
public class GCGameItemReference
{
    public string m_itemID;
}
