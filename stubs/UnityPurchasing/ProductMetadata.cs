// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductMetadata: the store's localized title,
// description and price of a product. No store is reached here, so nothing fills them: texts are
// empty and the price is 0.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }

        internal ProductMetadata()
        {
            localizedPriceString = string.Empty;
            localizedTitle = string.Empty;
            localizedDescription = string.Empty;
            isoCurrencyCode = string.Empty;
        }
    }
}
