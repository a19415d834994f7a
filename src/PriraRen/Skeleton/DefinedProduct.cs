using System;
using UnityEngine.Purchasing;

namespace PriraRen.Skeleton
{
    /// <summary>
    /// A store product as a product definition provider gives it: its ID and how it is kept.
    /// </summary>
    [Serializable]
    public class DefinedProduct
    {
        public string m_productID;
        public ProductType m_productType;
    }
}
