using System;
using UnityEngine;

/// <summary>
/// An item the user holds a quantity of (currencies, tokens, boosters, boxes). Each one bought adds
/// m_value to the quantity of its type.
/// </summary>
[Serializable]
public class GCConsumableGameItem : GCGameItemBase
{
    [SerializeField]
    protected int m_value;

    public int Value { get { return m_value; } }
}
