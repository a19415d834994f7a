using System;
using System.Collections.Generic;

/// <summary>
/// A stack of packages, found by ID. Each entry is a package type from 0 to 2, bottom first.
/// </summary>
[Serializable]
public class Stack
{
    public string ID;
    public List<int> Packages;
}
