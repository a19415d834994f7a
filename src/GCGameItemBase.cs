using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A game item of GameItemsConfig: its ID, texts, how it is paid for (soft-currency costs, or the
/// store when it is a hard-currency item with an IAP product) and the items it bundles.
/// m_itemType holds the item's class name; GameItemsConfig reads each item as that class and the
/// user's items are keyed by it.
/// </summary>
[Serializable]
public class GCGameItemBase
{
    /// <summary>
    /// An item granted along with the item that bundles it.
    /// </summary>
    [Serializable]
    public class BundledItemData
    {
        public string m_itemID;

        public BundledItemData()
        {
        }

        public BundledItemData(string a_itemID)
        {
            m_itemID = a_itemID;
        }
    }

    [SerializeField]
    protected string m_id;

    [SerializeField]
    protected string m_name;

    [SerializeField]
    protected string m_description;

    [SerializeField]
    protected string m_editorName;

    [SerializeField]
    protected string m_iapProductID;

    [SerializeField]
    protected string m_itemType;

    [SerializeField]
    protected bool m_isIncludedInGame = true;

    [SerializeField]
    protected GameItemsConfig.CurrencyType m_currencyType;

    /// <summary>
    /// Type names of the consumables paid, parallel to m_softCurrencyCost (the cost of one item).
    /// </summary>
    [SerializeField]
    protected List<string> m_softCurrencyType = new List<string>();

    [SerializeField]
    protected List<int> m_softCurrencyCost = new List<int>();

    [SerializeField]
    protected List<BundledItemData> m_bundledItemsData = new List<BundledItemData>();

    public string ID { get { return m_id; } }
    public string Name { get { return m_name; } }
    public string Description { get { return m_description; } }
    public string EditorName { get { return m_editorName; } }
    public string IAPProductID { get { return m_iapProductID; } }
    public string ItemType { get { return m_itemType; } }
    public bool IsConsumable { get { return this is GCConsumableGameItem; } }
    public bool IsIncludedInGame { get { return m_isIncludedInGame; } }
    public GameItemsConfig.CurrencyType CurrencyType { get { return m_currencyType; } }
    public List<string> SoftCurrencyType { get { return m_softCurrencyType; } }
    public List<int> SoftCurrencyCost { get { return m_softCurrencyCost; } }
    public List<BundledItemData> BundledItemsData { get { return m_bundledItemsData; } }

    /// <summary>
    /// The item's group path in the item editor.
    /// </summary>
    public virtual string EditorItemTypeName { get { return GetType().ToString(); } }
}
