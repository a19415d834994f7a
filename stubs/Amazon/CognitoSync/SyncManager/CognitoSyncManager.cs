// Stand-in for the AWS SDK's Amazon.CognitoSync.SyncManager.CognitoSyncManager: opens the Cognito
// Sync datasets of an identity. No AWS is reached: each dataset is a file under
// Application.persistentDataPath/CognitoSync/<identity>/.
using System.IO;
using Amazon.CognitoIdentity;
using UnityEngine;

namespace Amazon.CognitoSync.SyncManager
{
    public class CognitoSyncManager
    {
        private readonly CognitoAWSCredentials m_credentials;

        public CognitoSyncManager(CognitoAWSCredentials a_credentials, RegionEndpoint a_region)
        {
            m_credentials = a_credentials;
        }

        private static string RootFolder
        {
            get { return Path.Combine(Application.persistentDataPath, "CognitoSync"); }
        }

        public Dataset OpenOrCreateDataset(string a_datasetName)
        {
            // ':' separates region and id in an identity id; it is not kept in the folder name.
            string temp_folder = Path.Combine(RootFolder, m_credentials.GetIdentityId().Replace(':', '_'));
            return new Dataset(Path.Combine(temp_folder, a_datasetName + ".json"));
        }

        /// <summary>
        /// Deletes every dataset kept on this device.
        /// </summary>
        public void WipeData()
        {
            if (Directory.Exists(RootFolder))
            {
                Directory.Delete(RootFolder, true);
            }
        }
    }
}
