/*
 * Inspector asset listing shop items, plus a reference to the game config manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "ShopData", menuName = "Data/ShopData")]
public class ShopData : ScriptableObject
{
    public List<ShopDataItem> ShopDataItems;

    public ElveDorGameConfigManager GameConfigManager;
}
