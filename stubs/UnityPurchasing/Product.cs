// Stand-in for Unity IAP's UnityEngine.Purchasing.Product: a product of the store with its metadata
// and whether it has been bought (has a receipt).
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool hasReceipt { get; internal set; }

        internal Product(ProductDefinition a_definition)
        {
            definition = a_definition;
            metadata = new ProductMetadata();
        }
    }
}
