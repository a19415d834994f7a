using System;

namespace PriraRen.Skeleton
{
    /// <summary>
    /// A store product as a product definition provider gives it.
    /// </summary>
    [Serializable]
    public class DefinedProduct
    {
    }
}
