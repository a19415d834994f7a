/*
 * Adds no members to CosmeticItem; it only provides a distinct serializable type.
 */
using UnityEngine;

[System.Serializable]
public class Wheel : CosmeticItem
{
  
}
