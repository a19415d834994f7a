// Stand-in for Unity IAP's UnityEngine.Purchasing.IStoreController: the started store's products
// and purchases.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product a_product);
    }
}
