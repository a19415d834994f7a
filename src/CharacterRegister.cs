using UnityEngine;
using I2.Loc;

using System;

/// <summary>
/// Scriptable object that contains the list of character names for analytical and debbuging purposes
/// This MUST match ID's of <see cref="CharacterData" /> asset
/// </summary> 
[System.Serializable]
[CreateAssetMenu(fileName = "CharacterRegister", menuName = "Data/CharacterRegister")]
public class CharacterRegister : ScriptableObject
{
    /// <summary>
    /// Nothing in this class checks these names against CharacterData. Keeping the two in step is
    /// left to whoever edits the assets.
    /// </summary>
    public string[] Names;
}
