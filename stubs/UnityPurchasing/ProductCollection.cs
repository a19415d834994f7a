// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductCollection: the store's products.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        private readonly Product[] m_products;

        internal ProductCollection(Product[] a_products)
        {
            m_products = a_products;
        }

        /// <summary>
        /// Null when no product has that id.
        /// </summary>
        public Product WithID(string a_id)
        {
            foreach (Product temp_product in m_products)
            {
                if (temp_product.definition.id == a_id)
                {
                    return temp_product;
                }
            }
            return null;
        }
    }
}
