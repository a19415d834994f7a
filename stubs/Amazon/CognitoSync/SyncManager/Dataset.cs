// Stand-in for the AWS SDK's Amazon.CognitoSync.SyncManager.Dataset: a named set of string records
// of an identity. Records are written to the dataset's file as they are put; the file is the only
// copy, so a sync has nothing to merge and succeeds.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Amazon.CognitoSync.SyncManager
{
    public class Dataset
    {
        private readonly string m_path;
        private readonly Dictionary<string, string> m_records;

        public event EventHandler<SyncSuccessEventArgs> OnSyncSuccess;
        /// <summary>
        /// Never raised: there is no cloud to fail to reach.
        /// </summary>
        public event EventHandler<SyncFailureEventArgs> OnSyncFailure;

        internal Dataset(string a_path)
        {
            m_path = a_path;
            m_records = File.Exists(a_path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(a_path))
                : new Dictionary<string, string>();
        }

        public void Put(string a_key, string a_value)
        {
            m_records[a_key] = a_value;
            Directory.CreateDirectory(Path.GetDirectoryName(m_path));
            File.WriteAllText(m_path, JsonConvert.SerializeObject(m_records));
        }

        public void SynchronizeAsync()
        {
            if (OnSyncSuccess != null)
            {
                OnSyncSuccess(this, new SyncSuccessEventArgs());
            }
        }
    }
}
