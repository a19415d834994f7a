/*
 * Sync success callback in the standard sender and event-args form.
 */
using Amazon.CognitoSync.SyncManager;

namespace Normeno.SDK.Argo.Auth
{
    public delegate void SyncSuccess(object sender, SyncSuccessEventArgs e);
}
