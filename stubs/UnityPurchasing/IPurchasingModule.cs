// Stand-in for Unity IAP's UnityEngine.Purchasing.Extension.IPurchasingModule: a module that brings
// stores to the configuration.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
