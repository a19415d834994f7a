/*
 * Builds the JSON payload of each Argo call and hands it to the AWS API handler as a PUT. The
 * handler's coroutine comes back unstarted, so the caller must run it; the auth facade starts it
 * on the platform's host. Most calls pass the raw response body on. SaveUserData instead parses
 * the body into the saved user, and the score and transaction calls discard it and only signal
 * success.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using Normeno.SDK.Argo.Models;
using UnityEngine;
using ZALVOTEC.Amazon;
using ZALVOTEC.Models;

namespace Normeno.SDK.Argo.Execute
{
    /// <summary>
    /// The Argo API calls. Each is a signed PUT of a JSON payload to the path of its method name
    /// ("/getUserData"...), so calls with no argument send {}; the coroutines answer with the raw
    /// body of a 200 or the HTTPResponse of anything else.
    /// </summary>
    public class ExecuteFacade
    {
        private readonly AWSAPIHandler m_apiHandler;

        public ExecuteFacade(AWSAPIHandler a_apiHandler)
        {
            this.m_apiHandler = a_apiHandler;
        }

        /// <summary>
        /// Every call below goes through here, with its method name as the path and PUT as the
        /// verb; the null argument is passed to the handler as it stands.
        /// </summary>
        public IEnumerator Request(string a_method, string a_payloadJson, Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            return this.m_apiHandler.Request(a_method, AWSAPIHandler.Method.PUT, null, a_payloadJson, a_onSuccess, a_onFailure);
        }

        public IEnumerator GetAppConfig(string a_configId, Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            // JsonConvert.ToString makes the id a quoted, escaped JSON string, so a configId of
            // main gives {"configId":"main"} and a quote inside the id cannot break the payload.
            return this.Request("getAppConfig", "{\"configId\":" + JsonConvert.ToString(a_configId) + "}", a_onSuccess, a_onFailure);
        }

        public IEnumerator GetUserData(Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            return this.Request("getUserData", "{}", a_onSuccess, a_onFailure);
        }

        public IEnumerator GetLeaderboardsConfig(Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            return this.Request("getLeaderboardsConfig", "{}", a_onSuccess, a_onFailure);
        }

        public IEnumerator GetLeaderboardScores(LeaderboardRequest a_request, Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            // JsonUtility writes the request's public fields. For example,
            // {"leaderboardId":"w","startIndex":0,"length":10,"userRange":2} asks for ten ranks
            // from first place plus the ranks within two of the player's own.
            return this.Request("getLeaderboardScores", JsonUtility.ToJson(a_request), a_onSuccess, a_onFailure);
        }

        public IEnumerator GetFriendsLeaderboardScores(LeaderboardRequest a_request, Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            return this.Request("getFriendsLeaderboardScores", JsonUtility.ToJson(a_request), a_onSuccess, a_onFailure);
        }

        /// <summary>
        /// a_device is null when the user already lists this device. The answer is the saved user,
        /// whose UpdatedAt is the server's save time.
        /// </summary>
        public IEnumerator SaveUserData(UserV3 a_user, DeviceModel a_device, Action<DateTime> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            // A missing device is written as the literal null, so the device key is always
            // present; with no device the payload ends in ,"device":null}.
            string temp_payload = "{\"user\":" + JsonUtility.ToJson(a_user) + ",\"device\":" + (a_device != null ? JsonUtility.ToJson(a_device) : "null") + "}";
            // Only the UpdatedAt of the answered user reaches the caller.
            return this.Request("saveUserData", temp_payload, (string a_response) => a_onSuccess(JsonUtility.FromJson<UserV3>(a_response).UpdatedAt), a_onFailure);
        }

        public IEnumerator SaveLeaderboardScore(SaveScoreRequest a_request, Action a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            // The response body is discarded, and the success callback may be null.
            return this.Request("saveLeaderboardScore", JsonUtility.ToJson(a_request), (string a_response) => { if (a_onSuccess != null) a_onSuccess(); }, a_onFailure);
        }

        public IEnumerator LogTransactions(Transaction[] a_transactions, Action a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            // Each transaction is serialized on its own and joined with commas inside the array,
            // because JsonUtility cannot serialize a bare array. Two transactions give
            // {"transactions":[{...},{...}]}, and an empty array gives {"transactions":[]}.
            string temp_payload = "{\"transactions\":[" + string.Join(",", Array.ConvertAll(a_transactions, JsonUtility.ToJson)) + "]}";
            return this.Request("logTransactions", temp_payload, (string a_response) => { if (a_onSuccess != null) a_onSuccess(); }, a_onFailure);
        }

        public IEnumerator SavePurchase(string a_receipt, Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            // The receipt is escaped the same way as configId, so any quote or backslash in it
            // stays inside the JSON string.
            return this.Request("savePurchase", "{\"receipt\":" + JsonConvert.ToString(a_receipt) + "}", a_onSuccess, a_onFailure);
        }

        public IEnumerator GetRewards(Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            return this.Request("getRewards", "{}", a_onSuccess, a_onFailure);
        }

        public IEnumerator RequestReward(RequestPlayerReward a_request, Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            return this.Request("requestReward", JsonUtility.ToJson(a_request), a_onSuccess, a_onFailure);
        }

        public IEnumerator ClaimReward(PlayerReward a_reward, Action<string> a_onSuccess, Action<HTTPResponse> a_onFailure)
        {
            return this.Request("claimReward", JsonUtility.ToJson(a_reward), a_onSuccess, a_onFailure);
        }
    }
}
