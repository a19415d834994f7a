/*
 * Serializable record for one playable area: its names, preview sprite, unlock level, environment
 * kind, terrain, physics material and render materials, scrolling backgrounds and routes.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AreaData
{
    public string ID;
    public string Name;
    public LocalizedString LocalisedName;
    public Sprite UiImage;
    public int UnlockLevel;
    public GameConstants.SEGMENT_ENVIRONMENT Environment;
    public TerrainData TerrainData;
    public PhysicsMaterial2D PhysicsMaterial2D;
    public Material SkyMaterial;
    public Material FrontMaterial;
    public Material TopMaterial;
    public Material StartMaterial;
    public Material FinishMaterial;
    public List<BackgroundData> ScrollingBackgroundsData;

    public List<RouteData> Routes;
}
