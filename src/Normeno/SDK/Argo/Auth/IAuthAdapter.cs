/*
 * Adapter contract over the Cognito Sync types. It exposes credentials, save, sync, logout and
 * provider token methods. It raises success, failure, dataset change and conflict events through
 * this namespace's delegates. The dictionary for save defaults to null.
 */
using System.Collections.Generic;
using Amazon.CognitoSync.SyncManager;
using Amazon.Runtime;

namespace Normeno.SDK.Argo.Auth
{
    public interface IAuthAdapter
    {
        event SyncSuccess OnSyncSuccess;
        event SyncFailure OnSyncFailure;
        event DatasetResult OnDatasetChange;
        event SyncError OnSyncConflict;

        ImmutableCredentials getCredentials();
        void save(Dictionary<string, string> dictionary = null);
        void sync();
        void logout();
        void addToken(string providerName, string tokenString);
        void removeToken(string providerName);
    }
}
