// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductMetadata: the store's localized price of a
// product. No store is reached here, so nothing fills it: the texts are empty and the price is 0.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; } = string.Empty;
        public string isoCurrencyCode { get; } = string.Empty;
        public decimal localizedPrice { get; }
    }
}
