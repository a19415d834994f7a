// Stand-in for Unity IAP's UnityEngine.Purchasing.Product: a product of the store with its metadata
// and, once bought, its transaction and receipt.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        internal Product(ProductDefinition a_definition)
        {
            definition = a_definition;
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }
    }
}
