// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductDefinition: a product's id and type, as the
// game declares it.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string a_id, ProductType a_type)
        {
            id = a_id;
            type = a_type;
        }
    }
}
