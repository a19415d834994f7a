/*
 * Points the serialized SpriteResolver at a named sprite, then moves and scales the resolver's
 * object using the first mapping entry whose name matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DepotSpriteUpdater: MonoBehaviour
{
    #region Serialized Fields
    [Serializable]
    public class SpriteTransformMapping
    {
        public string SpriteName;
        public Vector3 Position;
        public Vector3 Scale;
    }

    [SerializeField]
    private SpriteResolver m_depotSpriteResolver;
    [SerializeField]
    private List<SpriteTransformMapping> m_spriteRectTransformMap;
    #endregion Serialized Fields

    #region Public Interface
    public void UpdateSpriteName(string a_spriteName)
    {
        m_depotSpriteResolver.TargetSpriteName = a_spriteName;
        // Names are compared exactly and case-sensitively; with no match the target name is still
        // set, but position and scale stay as they were.
        foreach (var l_transformmap in m_spriteRectTransformMap)
        {
            if (l_transformmap.SpriteName == a_spriteName)
            {
                m_depotSpriteResolver.gameObject.transform.localPosition = l_transformmap.Position;
                m_depotSpriteResolver.gameObject.transform.localScale = l_transformmap.Scale;
                
                break;
            }
        }
    }
    #endregion Public Interface
}
