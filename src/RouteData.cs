/*
 * Serializable route description: identity, unlock level, stack settings, reward values and its
 * runs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RouteData
{
    public string ID;
    public string Name;
    public int UnlockLevel;
    public int[] StackHeights;
    public int StackDifficulty;
    public int PackageValue;
    public int ExperienceValue;
    public List<RunData> Runs;
}
