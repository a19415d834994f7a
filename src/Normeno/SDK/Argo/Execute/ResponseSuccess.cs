/*
 * Success callback that takes a sender string and the response string.
 */
namespace Normeno.SDK.Argo.Execute
{
    public delegate void ResponseSuccess(string sender, string response);
}
