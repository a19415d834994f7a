/*
 * Callback that receives a list of sync conflicts.
 */
using System.Collections.Generic;
using Amazon.CognitoSync.SyncManager;

namespace Normeno.SDK.Argo.Auth
{
    public delegate void SyncError(List<SyncConflict> conflicts);
}
