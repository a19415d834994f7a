// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductCollection: the store's products.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] a_products)
        {
            all = a_products;
        }

        /// <summary>
        /// Null when no product has that id.
        /// </summary>
        public Product WithID(string a_id)
        {
            foreach (Product temp_product in all)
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
