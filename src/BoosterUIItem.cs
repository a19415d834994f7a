/*
 * Serializable so its private type, sprite and name can be set in the inspector. No accessors are
 * defined here.
 */
using System;
using UnityEngine;

[Serializable]
public class BoosterUIItem
{
    #region Serialize Fields
    [SerializeField]
    private BoosterType m_powerUpType;

    [SerializeField]
    private Sprite m_powerUpSprite;

    [SerializeField]
    private string m_powerUpName;
    #endregion
}
