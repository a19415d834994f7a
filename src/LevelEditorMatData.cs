using UnityEngine;
using System;

/// <summary>
/// Scriptable Object that contains information for environment, such as collection of materials.
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "LevelEditorMatData", menuName = "Data/LevelEditorMatData")]
public class LevelEditorMatData : ScriptableObject
{
    /// <summary>
    /// Keyed by this type in LevelEditorMatRepository, so it must be unique.
    /// </summary>
    public EnvironmentType EnvironmentType;

    public Material FrontMaterial;
    public Material TopMaterial;
    public Material StartMaterial;
    public Material FinishMaterial;
    public Material FrontStartMaterial;
    public Material BackgroundMaterial;
    public Material MidgroundMaterial;
}
