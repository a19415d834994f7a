/*
 * Callback that receives dataset names; the list argument is optional and defaults to null.
 */
using System.Collections.Generic;
using Amazon.CognitoSync.SyncManager;

namespace Normeno.SDK.Argo.Auth
{
    public delegate void DatasetResult(List<string> datasetNames = null);
}
