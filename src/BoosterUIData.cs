/*
 * Serializable pairing of a booster type with the sprite and sprite name that show it.
 */
using System;
using UnityEngine;

[Serializable]
public class BoosterUIData
{
    public BoosterType BoosterType;
    public Sprite Sprite;
    public string SpriteName;
}
