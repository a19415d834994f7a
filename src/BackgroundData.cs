/*
 * Serializable inspector data holding a position, a speed and a material.
 */
using System;
using UnityEngine;

[Serializable]
public class BackgroundData
{
    public Vector3 Position;
    public float Speed;
    public Material Material;
}
