// Stand-in for Unity IAP's UnityEngine.Purchasing.ConfigurationBuilder: the products the game
// declares before starting the store.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule a_module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The stand-in store sells every type alike, so only the id is kept.
        /// </summary>
        public ConfigurationBuilder AddProduct(string a_id, ProductType a_type)
        {
            m_products.Add(new ProductDefinition(a_id));
            return this;
        }
    }
}
