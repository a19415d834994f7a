/*
 * Sets the house and character SpriteRenderers to the sprites passed in; both serialized renderers
 * must be assigned.
 */
using UnityEngine;

public class CharacterHouseSpriteUpdater : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer CharacterSprite;
    [SerializeField]
    private SpriteRenderer HouseSprite;
    
    public void UpdateSprites(Sprite a_houseSprite, Sprite a_characterSprite)
    {
        HouseSprite.sprite = a_houseSprite;
        CharacterSprite.sprite = a_characterSprite;
    }
}
