/*
 * Holds the Cognito credentials and sync manager for one identity pool and region, together with
 * the device's "argo" dataset. The constructor can wipe the cached identity before the dataset is
 * opened. Every token change goes through save, which puts the records and then starts an
 * asynchronous sync. The sync's success or failure reaches this adapter's own events.
 */
using System.Collections.Generic;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync.SyncManager;
using Amazon.Runtime;

namespace Normeno.SDK.Argo.Auth
{
    /// <summary>
    /// Auth adapter over Cognito: the device's identity of the pool signs the API calls, and its
    /// "argo" dataset keeps the provider tokens this device has logged in with.
    /// </summary>
    public class CognitoAuthAdapter : IAuthAdapter
    {
        private const string DATASET_NAME = "argo";

        public event SyncSuccess OnSyncSuccess;
        public event SyncFailure OnSyncFailure;
        public event DatasetResult OnDatasetChange;
        public event SyncError OnSyncConflict;

        private CognitoAWSCredentials m_credentials;
        private CognitoSyncManager m_syncManager;
        private Dataset m_dataset;

        /// <summary>
        /// With a_wipeCache the cached identity and datasets are dropped first, so a new identity is
        /// made.
        /// </summary>
        public CognitoAuthAdapter(string a_identityPoolId, string a_region, bool a_wipeCache)
        {
            RegionEndpoint temp_region = RegionEndpoint.GetBySystemName(a_region);
            this.m_credentials = new CognitoAWSCredentials(a_identityPoolId, temp_region);
            this.m_syncManager = new CognitoSyncManager(this.m_credentials, temp_region);
            // The wipe has to come before OpenOrCreateDataset, so that the dataset opened belongs
            // to the fresh identity and not to the cached one.
            if (a_wipeCache)
            {
                this.logout();
            }

            this.m_dataset = this.m_syncManager.OpenOrCreateDataset(DATASET_NAME);
            // The lambdas read this adapter's event when the dataset raises, so handlers added
            // after construction are still called.
            this.m_dataset.OnSyncSuccess += (a_sender, a_e) => { if (this.OnSyncSuccess != null) this.OnSyncSuccess(a_sender, a_e); };
            this.m_dataset.OnSyncFailure += (a_sender, a_e) => { if (this.OnSyncFailure != null) this.OnSyncFailure(a_sender, a_e); };
        }

        public ImmutableCredentials getCredentials()
        {
            return this.m_credentials.GetCredentials();
        }

        /// <summary>
        /// A null dictionary puts nothing and only starts a sync.
        /// </summary>
        public void save(Dictionary<string, string> dictionary = null)
        {
            if (dictionary != null)
            {
                foreach (KeyValuePair<string, string> temp_record in dictionary)
                {
                    this.m_dataset.Put(temp_record.Key, temp_record.Value);
                }
            }

            this.sync();
        }

        public void sync()
        {
            // Returns at once; the outcome arrives later through OnSyncSuccess or OnSyncFailure.
            this.m_dataset.SynchronizeAsync();
        }

        public void logout()
        {
            this.m_credentials.Clear();
            this.m_syncManager.WipeData();
        }

        public void addToken(string providerName, string tokenString)
        {
            this.save(new Dictionary<string, string> { { providerName, tokenString } });
        }

        public void removeToken(string providerName)
        {
            // The provider's record is kept with an empty value rather than deleted, and that
            // change is synced like any other put.
            this.save(new Dictionary<string, string> { { providerName, string.Empty } });
        }
    }
}
