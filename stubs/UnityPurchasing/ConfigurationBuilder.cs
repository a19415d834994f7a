// Stand-in for Unity IAP's UnityEngine.Purchasing.ConfigurationBuilder: the products the game
// declares before starting the store.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule a_first, params IPurchasingModule[] a_rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string a_id, ProductType a_type)
        {
            m_products.Add(new ProductDefinition(a_id, a_type));
            return this;
        }
    }
}
