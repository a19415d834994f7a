/*
 * A serializable cosmetic item that describes a skin by name plus lists of layer names,
 * transforms, sprites, colours, flips, draw and tile modes, sizes, sorting and mask-interaction
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Skin : CosmeticItem
{
	public string SkinName;

	public List<string> LayerNames;

	public List<Vector3> Positions;

	public List<Quaternion> Rotations;

	public List<Vector3> Scales;

	public List<Sprite> Sprites;

	public List<Color> Colors;

	public List<bool> FlipX;

	public List<bool> FlipY;

	public List<int> DrawModes;

	public List<Vector2> Sizes;

	public List<int> TileModes;

	public List<int> SortingLayers;

	public List<int> SortingOrders;

	public List<int> MaskInteractions;
}
