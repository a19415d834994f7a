/*
 * Turns a Cognito identity into an Argo session. Init keeps the failure callback and builds the
 * auth adapter. The adapter's sync success calls OnIdentitySynced once, which builds Execute and
 * ArgoAuth from the adapter's credentials and runs the login request as a coroutine on the host.
 * The server's reply sets userId and username and is turned into the provider map that
 * OnPlatformReady carries. An HTTP failure is wrapped for the same SyncFailure handler that Init
 * received.
 */
using System;
using System.Collections.Generic;
using Amazon.CognitoSync.SyncManager;
using Normeno.SDK.Argo.Auth;
using Normeno.SDK.Argo.Execute;
using Normeno.SDK.Argo.Models;
using UnityEngine;
using ZALVOTEC.Amazon;
using ZALVOTEC.Models;

namespace Normeno.SDK.Argo
{
    /// <summary>
    /// The Argo platform of one bootfile config. Init syncs the Cognito identity, then makes the
    /// signed API client and asks the server who this identity is ("login" with no provider); the
    /// user and its linked providers come with OnPlatformReady. A failure of either step goes to
    /// Init's SyncFailure.
    /// </summary>
    public class Platform
    {
        /// <summary>
        /// Keys are the providers the server lists for the user; every value is an empty string.
        /// </summary>
        public event Action<Dictionary<ArgoAuthFacade.Providers, string>> OnPlatformReady;

        public string userId { get; private set; }
        public string username { get; private set; }
        public ArgoAuthFacade ArgoAuth { get; private set; }
        /// <summary>
        /// Null until the identity has synced.
        /// </summary>
        public ExecuteFacade Execute { get; private set; }
        internal MonoBehaviour Host { get { return this.m_host; } }

        private readonly MonoBehaviour m_host;
        private readonly ArgoConfig m_config;
        private IAuthAdapter m_authAdapter;
        /// <summary>
        /// Kept from Init so a failed login request reaches the same handler as a failed sync.
        /// </summary>
        private SyncFailure m_onSyncFailure;

        public Platform(MonoBehaviour a_host, ArgoConfig a_config)
        {
            this.m_host = a_host;
            this.m_config = a_config;
        }

        public void Init(bool a_wipeCognitoCache, SyncSuccess a_onSyncSuccess, SyncFailure a_onSyncFailure)
        {
            this.m_onSyncFailure = a_onSyncFailure;
            this.m_authAdapter = new CognitoAuthAdapter(this.m_config.identityPoolId, this.m_config.region, a_wipeCognitoCache);
            this.m_authAdapter.OnSyncSuccess += a_onSyncSuccess;
            this.m_authAdapter.OnSyncFailure += a_onSyncFailure;
            // Subscribed after the caller's own success handler, and it removes itself on its
            // first call.
            this.m_authAdapter.OnSyncSuccess += this.OnIdentitySynced;
            this.m_authAdapter.sync();
        }

        private void OnIdentitySynced(object a_sender, SyncSuccessEventArgs a_e)
        {
            // Unsubscribing first means a later sync success builds no second client and sends no
            // second login.
            this.m_authAdapter.OnSyncSuccess -= this.OnIdentitySynced;
            this.Execute = new ExecuteFacade(new AWSAPIHandler(this.m_config.apiUrl, this.m_config.region, this.m_authAdapter.getCredentials()));
            this.ArgoAuth = new ArgoAuthFacade(this, this.m_authAdapter);
            this.m_host.StartCoroutine(this.Execute.Request("login", "{}", this.OnIdentified, this.OnIdentifyFailed));
        }

        private void OnIdentified(string a_response)
        {
            UserV3 temp_user = JsonUtility.FromJson<UserV3>(a_response);
            this.SetUser(temp_user);

            Dictionary<ArgoAuthFacade.Providers, string> temp_providers = new Dictionary<ArgoAuthFacade.Providers, string>();
            // A reply without providers gives an empty map. Enum.Parse throws on a name that is
            // not a Providers member, so the server's names must match the enum members exactly.
            foreach (string temp_provider in temp_user.providers ?? new string[0])
            {
                temp_providers[(ArgoAuthFacade.Providers)Enum.Parse(typeof(ArgoAuthFacade.Providers), temp_provider)] = string.Empty;
            }

            if (this.OnPlatformReady != null)
                this.OnPlatformReady(temp_providers);
        }

        private void OnIdentifyFailed(HTTPResponse a_response)
        {
            if (this.m_onSyncFailure != null)
                this.m_onSyncFailure(this, new SyncFailureEventArgs(new Exception(a_response.ToString())));
        }

        internal void SetUser(UserV3 a_user)
        {
            this.userId = a_user.userId;
            this.username = a_user.username;
        }
    }
}
