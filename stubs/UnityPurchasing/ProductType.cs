// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductType: how a product is bought and kept.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }
}
