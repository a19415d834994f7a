// Stand-in for Unity IAP's UnityEngine.Purchasing.InitializationFailureReason: why the store could
// not start. The stand-in store always starts, so the game only names the type.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
    }
}
