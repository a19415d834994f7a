/*
 * call returns nothing; outcomes arrive through the success and failure events.
 */
namespace Normeno.SDK.Argo.Execute
{
    public interface IExecuteAdapter
    {
        event ResponseSuccess OnResponseSuccess;
        event ResponseFailure OnResponseFailure;

        void call(string method, string payloadJson = "{}");
    }
}
