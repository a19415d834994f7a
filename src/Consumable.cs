/*
 * Serializable record pairing a game item reference with a sprite and sprite name.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Consumable {

	public GCGameItemReference Reference;
	public Sprite Sprite;
	public string SpriteName;

}
