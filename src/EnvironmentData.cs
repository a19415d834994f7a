using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Scriptable Object that contains information for environment, such as collection of materials.
/// </summary>
[Serializable]
public class EnvironmentData : ScriptableObject
{
    /// <summary>
    /// EnvironmentRepository keys on EnvironmentType, not ID, so each type may appear only once in
    /// the repository.
    /// </summary>
    public string ID;
    public EnvironmentType EnvironmentType;

    //PickMat
    public Sprite UiImage;

    //Map
    public TerrainData TerrainData;
    public PhysicsMaterial2D PhysicsMaterial2D;
    public Color SkyColor;

    //Materials
    public Material FrontMaterial;
    public Material TopMaterial;
    public Material StartMaterial;
    public Material FinishMaterial;
    public Material FrontStartMaterial;

    /// <summary>
    /// Holds the data for the scrolling background layers of this environment.
    /// </summary>
    public List<BackgroundData> ScrollingBackgroundsData;
}
