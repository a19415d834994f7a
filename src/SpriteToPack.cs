/*
 * Pairs a Unity Sprite with a string id for packing input.
 */
using UnityEngine;

public class SpriteToPack
{
	public Sprite sprite;
	public string id;
	public SpriteToPack (Sprite a_sprite, string a_id)
	{
		sprite = a_sprite;
		id = a_id;
	}
}
