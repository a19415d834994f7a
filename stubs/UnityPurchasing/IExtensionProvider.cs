// Stand-in for Unity IAP's UnityEngine.Purchasing.IExtensionProvider: the stores' own extras. The
// stand-in store has none.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
