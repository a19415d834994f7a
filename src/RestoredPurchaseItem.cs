using System;
using System.Collections.Generic;
using I2.Loc;
#if UNITY_5_3_OR_NEWER
using UnityEngine;
#else
using UnityEngine;
#endif

[Serializable]
public class RestoredPurchaseItem : GCConsumableGameItem
{
    public RestoredPurchaseItem()
    {
    }

    public RestoredPurchaseItem(string a_itemName, GCGameItemBase[] a_bundledItems)
    {
        m_name = a_itemName;
        m_value = 0;
        m_itemType = this.GetType() + string.Empty;

        m_bundledItemsData = new List<GCGameItemBase.BundledItemData>();
        for (int i = 0; i < a_bundledItems.Length; i++)
        {
            if (!a_bundledItems[i].IsConsumable && a_bundledItems[i].CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
            {
                m_bundledItemsData.Add(new GCGameItemBase.BundledItemData(a_bundledItems[i].ID));
            }
            else
            {
                Debug.LogWarning("Attempting to restore an item which isn't NonConsumable/IAP. " + a_bundledItems[i].EditorName + " " + a_bundledItems[i].ID);
            }
        }
    }

    public override string EditorItemTypeName => "Restored Purchase Item";
}
