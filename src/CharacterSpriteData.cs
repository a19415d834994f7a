/*
 * Plain holder pairing a house sprite with a character sprite.
 */
using UnityEngine;

public class CharacterSpriteData
{
    public Sprite HouseSprite;
    public Sprite CharacterSprite;
}
