using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the VIP track's level sections out along the map, one above the other from level 1.
/// </summary>
public class MapDisplay : MonoBehaviour
{
    [SerializeField] private float m_sectionSpacing = 300f;

    public void Populate(VipRewardUIDataContainer a_container, List<VipMapSection> a_mapSections)
    {
        for (int i = 0; i < a_container.LevelCount; i++)
        {
            a_mapSections[i].transform.localPosition = new Vector3(0f, i * m_sectionSpacing, 0f);
        }
    }
}
