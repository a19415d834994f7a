using System;
using Newtonsoft.Json;
using Normeno.SDK.Argo.Models;
using UnityEngine;
using ZALVOTEC.Amazon;
using ZALVOTEC.Models;

namespace Normeno.SDK.Argo.Auth
{
    /// <summary>
    /// Social logins of the platform's user. The server answers a login with the user the login
    /// belongs to: the same user is a Success, another one an IdentityChange (the device now acts
    /// as that user).
    /// </summary>
    public class ArgoAuthFacade
    {
        public enum Providers
        {
            facebook,
        }

        public enum LoginStatus
        {
            Success,
            IdentityChange,
            IdentityConflict,
            TokenExpired,
        }

        private readonly Platform m_platform;
        private readonly IAuthAdapter m_authAdapter;

        public ArgoAuthFacade(Platform a_platform, IAuthAdapter a_authAdapter)
        {
            this.m_platform = a_platform;
            this.m_authAdapter = a_authAdapter;
        }

        /// <summary>
        /// A 409 (the account is linked elsewhere) and a 401 (the token was refused) are login
        /// results, not failures; anything else goes to a_onFailure.
        /// </summary>
        public void Login(Providers a_provider, string a_token, Action<LoginStatus> a_callback, Action<HTTPResponse> a_onFailure)
        {
            string temp_previousUserId = this.m_platform.userId;
            string temp_payload = "{\"provider\":\"" + a_provider + "\",\"token\":" + JsonConvert.ToString(a_token) + "}";

            this.m_platform.Host.StartCoroutine(this.m_platform.Execute.Request("login", temp_payload, (string a_response) =>
            {
                this.m_platform.SetUser(JsonUtility.FromJson<UserV3>(a_response));
                this.m_authAdapter.addToken(a_provider.ToString(), a_token);
                a_callback(this.m_platform.userId == temp_previousUserId ? LoginStatus.Success : LoginStatus.IdentityChange);
            }, (HTTPResponse a_response) =>
            {
                if (a_response.statusCode == (int)AWSAPIHandler.ErrorResponses.ProviderLoginConflict)
                    a_callback(LoginStatus.IdentityConflict);
                else if (a_response.statusCode == (int)AWSAPIHandler.ErrorResponses.ProviderTokenError)
                    a_callback(LoginStatus.TokenExpired);
                else if (a_onFailure != null)
                    a_onFailure(a_response);
            }));
        }

        /// <summary>
        /// Unlinks the provider; the server answers with the user the device now acts as.
        /// </summary>
        public void Logout(Providers a_provider, Action a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            this.m_platform.Host.StartCoroutine(this.m_platform.Execute.Request("logout", "{\"provider\":\"" + a_provider + "\"}", (string a_response) =>
            {
                this.m_platform.SetUser(JsonUtility.FromJson<UserV3>(a_response));
                this.m_authAdapter.removeToken(a_provider.ToString());
                if (a_onSuccess != null)
                    a_onSuccess();
            }, a_onFailure));
        }

        /// <summary>
        /// Forgets this device's identity and its datasets; the next start makes a new one.
        /// </summary>
        public void Reset(Action a_onSuccess)
        {
            this.m_authAdapter.logout();
            if (a_onSuccess != null)
                a_onSuccess();
        }
    }
}
