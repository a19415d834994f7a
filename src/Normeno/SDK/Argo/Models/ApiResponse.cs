using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// The envelope of an API answer: one model in item, or a list in items.
    /// </summary>
    [Serializable]
    public class ApiResponse<T>
    {
        public T item;
        public T[] items;
    }
}
