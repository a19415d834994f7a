/*
 * Sends HTTP requests signed with AWS Signature Version 4 for the execute-api service and reports
 * the outcome through callbacks. Request is a coroutine: GetRequest checks the body,
 * calculateSignature passes path, method, body and credentials to AWSSigner, and buildRequest
 * turns the signed hostname, path and headers into a UnityWebRequest. After the send, Resolve
 * passes status 200 to onSuccess with the body, gives any other status to onFailure with the whole
 * response, and reports network errors to onFailure with status -1. The constructor writes host,
 * region and credentials into static fields that AWSSigner reads, so all instances share the
 * values set last. Request only acts when the method is not POST; for POST the coroutine ends
 * without calling either callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Amazon.Runtime;
using ZALVOTEC.Utils.Web;
using ZALVOTEC.Models;
using ZALVOTEC.Utils.Debugging;
using Logger = ZALVOTEC.Utils.Debugging.Logger;

namespace ZALVOTEC.Amazon
{
    public class AWSAPIHandler
    {
        public const string SERVICE = "execute-api";
        /// <summary>
        /// Static and overwritten by each constructor call; AWSSigner strips any scheme from it to
        /// form the Host header.
        /// </summary>
        public static string host = string.Empty;
        public static string region = string.Empty;

        private static ImmutableCredentials credentials;

        /// <summary>
        /// Holds the dictionary returned by the most recent sign call; GetRequest reads its
        /// headers, hostname and path.
        /// </summary>
        private Dictionary<string, object> signature = null;

        public enum Method
        {
            GET,
            POST,
            PUT,
            DELETE
        }

        /// <summary>
        /// ConnectionFailure matches the -1 status code that Resolve gives network failures.
        /// </summary>
        public enum ErrorResponses : int
        {
            ConnectionFailure = -1,
            ProviderLoginConflict = 409,
            ProviderTokenError = 401,
        }

        /// <summary>
        /// Set by GetRequest just before buildRequest, which chooses the verb by switching on it.
        /// </summary>
        Method requestMethod;

        public AWSAPIHandler(string _host, string _region, ImmutableCredentials _credentials)
        {
            host = _host;
            region = _region;
            credentials = _credentials;
        }

        public IEnumerator Request(string path, Method method, string authToken, string body = null, Action<string> onSuccess = null, Action<HTTPResponse> onFailure = null)
        {
            if (method != Method.POST)
            {
                // GetRequest returns null for a PUT or DELETE without a body, which is reported
                // as a failure.
                UnityWebRequest www = GetRequest(path, method, body);
                if (www == null)
                {
                    Resolve(onSuccess, onFailure, null, String.Format("Body cannot be null for {0} request.", method.ToString()));
                    yield break;
                }
                // The token header is added after signing, so it is not among the signed headers.
                if (authToken != null)
                {
                    www.SetRequestHeader("authToken", authToken);
                }

                // Timeout is in seconds; a timed-out request reaches the network-error branch
                // below.
                www.timeout = 10;

                // Suspends the coroutine until the request finishes or fails.
                yield return www.Send();

                if (www.isNetworkError)
                {
                    // Network Error Connecting to server EX: Lost Connection to internet.
                    Resolve(onSuccess, onFailure, null, www.error);
                    yield break;
                }
                // Any HTTP reply, including 4xx and 5xx, goes to Resolve, which decides success by
                // status code alone.
                Resolve(onSuccess, onFailure, _response: FormatResponse(www));
            }
        }

        /// <summary>
        /// A null response means no HTTP reply was received. Only status 200 counts as success, so
        /// a 201 or 204 is passed to onFailure. With no matching callback the result is dropped.
        /// </summary>
        private void Resolve(Action<string> onSuccess = null, Action<HTTPResponse> onFailure = null, HTTPResponse? _response = null, string networkError = null)
        {
            if (_response == null)
            {
                if (onFailure != null)
                {
                    Logger.Error("AWSAPIHandler (Resolve)", "Failure response (networkError)", Logger.LogLevel.LOG);
                    HTTPResponse _r = new HTTPResponse();
                    _r.body = networkError;
                    _r.unityError = networkError;
                    // -1 lets callers tell a connection failure apart from any real HTTP status.
                    _r.statusCode = -1;
                    onFailure(_r);
                }
                return;
            }

            var response = (HTTPResponse)_response;
            Logger.Log("AWSAPIHandler (Resolve)", "API Response: " + response.ToString(), Logger.LogLevel.VERBOSE);

            if (response.statusCode == 200)
            {
                Logger.Log("AWSAPIHandler (Resolve)", "Success response", Logger.LogLevel.LOG);
                if (onSuccess != null)
                {
                    onSuccess(response.body);
                }
                return;
            }
            if (onFailure != null)
            {
                Logger.Error("AWSAPIHandler (Resolve)", "Failure response", Logger.LogLevel.LOG);
                onFailure(response);
            }

            return;
        }

        private void calculateSignature(string path, string method, string body = null)
        {
            // Adds a missing leading slash, so "items" becomes "/items"; path must be non-empty
            // because its first character is read.
            path = path[0] != '/' ? String.Format("/{0}", path) : path;

            Dictionary<string, object> awsRequest = new Dictionary<string, object>() {
             { "path", path },
             { "method", method }
         };
            if (body != null)
            {
                awsRequest.Add("body", body);
            }

            // The keys are the names AWSSigner reads for the secret, the access key and the
            // session token.
            AWSSigner sign = new AWSSigner(awsRequest, new Dictionary<string, string> {
                 { "accessKeyId", credentials.AccessKey },
                 { "secretAccessKey", credentials.SecretKey },
                 { "sessionToken", credentials.Token },
             });

            // sign returns the same request dictionary, now holding the signed headers, the
            // hostname and the normalised path with its sorted query.
            signature = sign.sign();
        }

        private UnityWebRequest GetRequest(string path, Method method, string body = null)
        {
            // GET may be sent without a body; every other verb needs one, and a missing body
            // yields null with no signing done.
            if (method != Method.GET && body == null)
            {
                Logger.Error("AWSAPIHandler (GetRequest)", String.Format("Body cannot be null for {0} request.", method.ToString()), Logger.LogLevel.ERRORS);
                return null;
            }

            // Must be set before buildRequest runs, because buildRequest chooses the verb from
            // this field rather than from a parameter.
            requestMethod = method;
            calculateSignature(path, method.ToString(), body);

            var headers = (Dictionary<string, string>)signature["headers"];
            // hostname comes from the static host with its scheme removed, and path already
            // carries any sorted, encoded query string.
            string endpointUrl = String.Format("https://{0}{1}", signature["hostname"], signature["path"]);
            DebugUrl(endpointUrl);
            return buildRequest(endpointUrl, headers, body);
        }

        private UnityWebRequest buildRequest(string endpointUrl, Dictionary<string, string> headers, string body)
        {
            UnityWebRequest www = null;

            // Decodes percent-escapes in the signed path before UnityWebRequest is given the URL.
            endpointUrl = WWW.UnEscapeURL(endpointUrl);

            switch (requestMethod)
            {
                case Method.GET:
                    www = UnityWebRequest.Get(endpointUrl);
                    // Host stays in the signed header list; the request sends it from its own URL
                    // instead of as a custom header.
                    headers.Remove("Host");
                    break;

                case Method.PUT:
                    www = UnityWebRequest.Put(endpointUrl, body);
                    headers.Remove("Host");
                    // Content-Length is likewise signed but left for the request to derive from
                    // the body it sends.
                    headers.Remove("Content-Length");
                    break;
                // DELETE is built like PUT so the signed body is sent, then the verb is switched.
                case Method.DELETE:
                    www = UnityWebRequest.Put(endpointUrl, body);
                    www.method = UnityWebRequest.kHttpVerbDELETE;
                    headers.Remove("Host");
                    headers.Remove("Content-Length");
                    break;

                case Method.POST:

                    Logger.Error("AWSAPIHandler (buildRequest)", "Post request should never be caught in here. Something went terribly wrong", Logger.LogLevel.ERRORS);
                    www = UnityWebRequest.Post(endpointUrl, body);
                    headers.Remove("Host");
                    headers.Remove("Content-Length");
                    break;
            }

            // Applies the remaining signed headers, such as X-Amz-Date, X-Amz-Security-Token,
            // Content-Type and Authorization.
            foreach (KeyValuePair<string, string> entry in headers)
            {
                www.SetRequestHeader(entry.Key, entry.Value);
            }

            return www;
        }

        private HTTPResponse FormatResponse(UnityWebRequest response)
        {
            var r = new HTTPResponse();
            r.requestUrl = response.url;
            // responseCode is a long in UnityWebRequest; the cast fits HTTPResponse's int status
            // code.
            r.statusCode = (int)response.responseCode;
            r.headers = response.GetResponseHeaders();
            r.body = response.downloadHandler.text;
            r.unityError = response.error;

            return r;
        }

        private void DebugUrl(string endpointUrl)
        {
            Logger.Log("AWSAPIHandler (DebugUrl)", "Request: ", Logger.LogLevel.VERBOSE);
            Logger.Log("AWSAPIHandler (DebugUrl)", endpointUrl, Logger.LogLevel.VERBOSE);
        }
    }
}
