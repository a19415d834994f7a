using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// Scriptable Object that contains information about sprite and color

/// </summary>
[System.Serializable, CreateAssetMenu(fileName = "CosmeticsUILibrary", menuName = "Data/CosmeticsUILibrary")]
public class CosmeticsUILibrary : ScriptableObject
{
    [SerializeField]
    private Sprite m_bonusCosmeticBackgroundSprite;
    [SerializeField]
    private Color m_unlockedColor;

    [SerializeField]
    private Color m_lockedColor;
    /// <summary>
    /// Indexed by the Rarity enum's integer value. Keep one sprite per rarity, in enum order, or
    /// the lookup goes out of range.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_rarityBackgroundSprites;
    /// <summary>
    /// Returned as is by LockedSprite.
    /// </summary>
    [SerializeField]
    private Sprite m_lockedSprite;
    /// <summary>
    /// Gets the bonus cosmetics background sprite.
    /// </summary>
    /// <value>The bonus cosmetics background sprite.</value>
    public Sprite BonusCosmeticsBackgroundSprite
    {
        get
        {
            return this.m_bonusCosmeticBackgroundSprite;
        }
    }

    /// <summary>
    /// Gets the color of the unlocked color.
    /// </summary>
    /// <value>The color of the unlocked.</value>
    public Color UnlockedColor
    {
        get
        {
            return this.m_unlockedColor;
        }
    }

    /// <summary>
    /// Gets the color of the locked color.
    /// </summary>
    /// <value>The color of the locked.</value>
    public Color LockedColor
    {
        get
        {
            return this.m_lockedColor;
        }
    }

   
    /// <summary>
    /// Gets the locked sprite.
    /// </summary>
    /// <value>The locked sprite.</value>
    public Sprite LockedSprite
    {
        get
        {
            return this.m_lockedSprite;
        }
    }

    /// <summary>
    /// Get the Background sprite based on the rarity
    /// </summary>
    /// <returns>The background sprite by rarity.</returns>
    /// <param name="a_rarity">Rarity.</param>
    public Sprite GetBackgroundSpriteByRarity(Rarity a_rarity)
    {
        return this.m_rarityBackgroundSprites[(int)a_rarity];
    }
}
