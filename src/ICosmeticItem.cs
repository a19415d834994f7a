/*
 * Contract for items that expose their cosmetic category through a read-only property.
 */
using UnityEngine;

public interface ICosmeticItem
{
    CosmeticType CosmeticType
    {
        get;
    }
}
