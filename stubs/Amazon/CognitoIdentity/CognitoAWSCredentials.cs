// Stand-in for the AWS SDK's Amazon.CognitoIdentity.CognitoAWSCredentials: credentials for a Cognito
// identity of an identity pool. No AWS is reached: the identity is made on this device the first
// time it is asked for and kept in PlayerPrefs (as the SDK caches it there), with a secret made
// with it.
using System;
using Amazon.Runtime;
using UnityEngine;

namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials
    {
        private readonly string m_identityKey;
        private readonly RegionEndpoint m_region;

        public CognitoAWSCredentials(string a_identityPoolId, RegionEndpoint a_region)
        {
            m_identityKey = "CognitoIdentity:" + a_identityPoolId;
            m_region = a_region;
        }

        public string GetIdentityId()
        {
            string temp_identityId = PlayerPrefs.GetString(m_identityKey, string.Empty);
            if (temp_identityId.Length == 0)
            {
                temp_identityId = m_region.SystemName + ":" + Guid.NewGuid();
                PlayerPrefs.SetString(m_identityKey + ":secret", Guid.NewGuid().ToString("N"));
                PlayerPrefs.SetString(m_identityKey, temp_identityId);
            }
            return temp_identityId;
        }

        /// <summary>
        /// The identity id is the access key, so a request's signature names the identity.
        /// </summary>
        public ImmutableCredentials GetCredentials()
        {
            string temp_identityId = GetIdentityId();
            return new ImmutableCredentials(temp_identityId, PlayerPrefs.GetString(m_identityKey + ":secret"), string.Empty);
        }

        /// <summary>
        /// Forgets the cached identity; the next ask makes a new one.
        /// </summary>
        public void Clear()
        {
            PlayerPrefs.SetString(m_identityKey, string.Empty);
        }
    }
}
