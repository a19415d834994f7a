using UnityEngine;

/// <summary>
/// The missions config asset the config manager holds; the game defines no missions in it.
/// </summary>
public class MissionsConfig : ScriptableObject
{
}
