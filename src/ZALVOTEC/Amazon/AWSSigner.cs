/*
 * Produces AWS Signature Version 4 signing data for one request held as a dictionary of path,
 * method, optional body and headers. The constructor fills in the Host header and hostname from
 * the static AWSAPIHandler.host. sign then runs prepareRequest, which splits the query off the
 * path and adds the date, security token and content headers, or the matching query parameters
 * when signQuery is set. It then builds the canonical request, the string to sign and the HMAC key
 * chain, and writes either an Authorization header or X-Amz-Signature. The timestamp is fixed on
 * the first getTimeDate call and reused, so every part of one signature uses the same time. The
 * request dictionary is changed in place and returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using ZALVOTEC.Amazon;

namespace ZALVOTEC.Amazon
{
    public class AWSSigner
    {

        Dictionary<string, object> request;
        Dictionary<string, string> credentials;
        /// <summary>
        /// Filled by parsePath: "path" is the encoded path without its query, and "query" is the
        /// parsed query dictionary or null.
        /// </summary>
        Dictionary<string, object> parsedPath;
        /// <summary>
        /// Cached timestamp in yyyyMMddTHHmmssZ form; once set, every later getTimeDate call
        /// returns it unchanged.
        /// </summary>
        string datetime;

        /// <summary>
        /// Used for both the body hash and the canonical request hash, each written as lowercase
        /// hex.
        /// </summary>
        HashAlgorithm CanonicalRequestHashAlgorithm = HashAlgorithm.Create("SHA-256");

        public AWSSigner(Dictionary<string, object> request, Dictionary<string, string> credentials)
        {
            // Reuses a headers dictionary already in the request, so headers the caller supplied
            // are signed along with those added here.
            Dictionary<string, string> headers = request.ContainsKey("headers") ? (Dictionary<string, string>)request["headers"] : new Dictionary<string, string>();
            this.request = request;
            this.credentials = credentials;

            // Without a method it returns early, before Host, hostname or headers are stored in
            // the request.
            if (!request.ContainsKey("method"))
            {
                ZALVOTEC.Utils.Debugging.Logger.Error("AWSSigner (constructor)", "Request dictionary must have a specified method ['GET','POST','PUT']", ZALVOTEC.Utils.Debugging.Logger.LogLevel.ERRORS);
                return;
            }
            if (!headers.ContainsKey("Host") && !headers.ContainsKey("host"))
            {
                headers["Host"] = AWSAPIHandler.host.Replace("http://", "").Replace("https://", "");
            }
            if (request.ContainsKey("port"))
            {
                // A port is appended to Host, giving "h:8443" for port 8443, and so it is part of
                // the signed host value.
                headers["Host"] = String.Format("{0}:{1}", headers["Host"], request["port"]);
            }
            // hostname is filled from Host only when the caller gave neither hostname nor host.
            if (!request.ContainsKey("hostname") && !request.ContainsKey("host"))
            {
                this.request["hostname"] = headers["Host"];
            }
            this.request["headers"] = headers;
        }

        public Dictionary<string, object> sign()
        {
            // prepareRequest runs once per signer; getCanonicalString makes the same check, so
            // either can trigger it first.
            if (parsedPath == null)
            {
                prepareRequest();
            }
            // Query signing puts the signature into the query string; otherwise it goes into an
            // Authorization header.
            if (request.ContainsKey("signQuery"))
            {
                var qs = (Dictionary<string, string>)parsedPath["query"];
                qs["X-Amz-Signature"] = getSignature();
            }
            else
            {
                var headers = (Dictionary<string, string>)request["headers"];
                headers["Authorization"] = authHeader();
            }
            // The returned path is replaced by the encoded path plus its sorted query, which the
            // caller uses to build the URL.
            request["path"] = formatPath();

            ZALVOTEC.Utils.Debugging.Logger.Log("AWSSigner (sign)", "Request Path:", ZALVOTEC.Utils.Debugging.Logger.LogLevel.VERBOSE);
            ZALVOTEC.Utils.Debugging.Logger.Log("AWSSigner (sign)", request["path"], ZALVOTEC.Utils.Debugging.Logger.LogLevel.VERBOSE);
            return request;
        }

        private string formatPath()
        {
            String path = (string)parsedPath["path"];
            var queryDict = (Dictionary<string, string>)parsedPath["query"];
            if (queryDict == null)
            {
                return path;
            }
            // An entry with an empty key is dropped, so it never appears in the built query
            // string.
            if (queryDict.ContainsKey(""))
            {
                queryDict.Remove("");
            }
            if (queryDict.Count <= 0)
            {
                return path;
            }

            // Keys are added in sorted order and values are percent-encoded before the dictionary
            // is turned into a query string.
            var sorted = new Dictionary<string, string>();
            var keys = queryDict.Keys.ToList();
            keys.Sort();
            foreach (var key in keys)
            {
                sorted.Add(key, Uri.EscapeDataString(queryDict[key]));
            }

            // encodeRfc3986 then escapes the characters ! ' ( ) * that EscapeDataString may leave
            // as they are.
            return String.Format("{0}?{1}", path, encodeRfc3986(ZALVOTEC.Utils.Web.Util.stringifyQueryDict(sorted)));
        }

        /// <summary>
        /// Gives a value of the form "AWS4-HMAC-SHA256
        /// Credential=&lt;key&gt;/&lt;yyyyMMdd&gt;/&lt;region&gt;/execute-api/aws4_request,SignedHeaders=host;x-amz-date,Signature=&lt;hex&gt;".
        /// </summary>
        private string authHeader()
        {
            return String.Format("AWS4-HMAC-SHA256 Credential={0}/{1},SignedHeaders={2},Signature={3}",
                                        credentials["accessKeyId"],
                                        getCredentialString(),
                                        getSignedHeaders(),
                                        getSignature());
        }

        /// <summary>
        /// Derives the signing key by chaining HMAC-SHA256 over the date, the region, the service
        /// and "aws4_request", starting from "AWS4" plus the secret key. That key then signs the
        /// string to sign. One HMAC object is reused, with its Key replaced at each step. The
        /// result is 64 lowercase hex characters.
        /// </summary>
        private string getSignature()
        {
            var date = getDate();
            HMACSHA256 hmac = new HMACSHA256();
            hmac.Key = Encoding.UTF8.GetBytes(String.Format("AWS4{0}", credentials["secretAccessKey"]));
            byte[] kDate = hmac.ComputeHash(Encoding.UTF8.GetBytes(date));
            hmac.Key = kDate;
            byte[] kRegion = hmac.ComputeHash(Encoding.UTF8.GetBytes(AWSAPIHandler.region));
            hmac.Key = kRegion;
            byte[] kService = hmac.ComputeHash(Encoding.UTF8.GetBytes(AWSAPIHandler.SERVICE));
            hmac.Key = kService;
            byte[] kSigning = hmac.ComputeHash(Encoding.UTF8.GetBytes("aws4_request"));
            hmac.Key = kSigning;
            byte[] signature = hmac.ComputeHash(Encoding.UTF8.GetBytes(getStringToSign()));
            return ToHexString(signature, true);
        }

        /// <summary>
        /// The string to sign is four lines: the algorithm name, the timestamp, the credential
        /// scope and the hex SHA-256 of the canonical request. The log call builds the same string
        /// a second time.
        /// </summary>
        private string getStringToSign()
        {
            ZALVOTEC.Utils.Debugging.Logger.Log("AWSSigner (getStringToSign)", "String To Sign:", ZALVOTEC.Utils.Debugging.Logger.LogLevel.VERBOSE);
            ZALVOTEC.Utils.Debugging.Logger.Log("AWSSigner (getStringToSign)", string.Join("\n", new string[]{
                "AWS4-HMAC-SHA256",
                getTimeDate(),
                getCredentialString(),
                ToHexString(CanonicalRequestHashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(getCanonicalString())), true)
                }), ZALVOTEC.Utils.Debugging.Logger.LogLevel.VERBOSE);
            return string.Join("\n", new string[]{
                "AWS4-HMAC-SHA256",
                getTimeDate(),
                getCredentialString(),
                ToHexString(CanonicalRequestHashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(getCanonicalString())), true)
            });
        }

        /// <summary>
        /// Joins six parts with newlines: the method, the normalised path, the sorted query, the
        /// canonical headers, the signed header names and the payload hash. The extra "\n" added to
        /// the headers leaves a blank line before the signed header list.
        /// </summary>
        private string getCanonicalString()
        {
            if (parsedPath == null)
            {
                prepareRequest();
            }
            String path = (string)parsedPath["path"];
            var querystringDict = (Dictionary<string, string>)parsedPath["query"];
            var headers = (Dictionary<string, string>)request["headers"];
            string querystring = "";
            string hash = "";

            // A content hash header set by the caller is used as it is instead of hashing the
            // body.
            if (headers.ContainsKey("X-Amz-Content-Sha256"))
            {
                hash = headers["X-Amz-Content-Sha256"];
            }
            else if (headers.ContainsKey("x-amz-content-sha256"))
            {
                hash = headers["x-amz-content-sha256"];
            }
            else
            {
                // With no body the hash is that of the empty string, so a GET still has a fixed
                // payload hash.
                hash = ToHexString(this.CanonicalRequestHashAlgorithm.ComputeHash(
                    request.ContainsKey("body") ? Encoding.UTF8.GetBytes((string)request["body"]) : Encoding.UTF8.GetBytes("")
                ), true);
            }

            if (querystringDict != null && querystringDict.Count > 0)
            {
                var keys = querystringDict.Keys.ToList();
                keys.Sort();
                var sorted = new Dictionary<string, string>();
                foreach (var key in keys)
                {
                    sorted.Add(key, Uri.EscapeDataString(querystringDict[key]));
                }
                querystring = encodeRfc3986(ZALVOTEC.Utils.Web.Util.stringifyQueryDict(sorted));;
            }
            // Runs of slashes collapse to one, so "//a///b" becomes "/a/b", and a leading slash is
            // added if missing.
            if (!path.Equals("/"))
            {
                Regex reMultiSlash = new Regex("\\/{2,}");
                path = reMultiSlash.Replace(path, "/");
                if (path.Length > 0 && path[0] != '/')
                {
                    path = String.Format("/{0}", path);
                }
            }
            return string.Join("\n", new string[]{
                (string)request["method"],
                path,
                querystring,
                String.Format("{0}\n", getCanonicalHeaders()),
                getSignedHeaders(),
                hash
            });
        }

        private string getCanonicalHeaders()
        {
            // The SortedDictionary orders by the original key case, and names are lowercased
            // afterwards. Each value is trimmed and its runs of whitespace become single spaces,
            // so "a   b " becomes "a b".
            var headers = new SortedDictionary<string, string>((Dictionary<string, string>)request["headers"]);
            List<string> elements = new List<string>();
            foreach (var item in headers)
            {
                elements.Add(String.Format("{0}:{1}", item.Key.ToLower(), new Regex("\\s+").Replace(item.Value.Trim(), " ")));
            }
            return string.Join("\n", elements.ToArray());
        }

        /// <summary>
        /// Must run before any signature part is built, because it fixes the query, the headers and
        /// the timestamp that those parts read.
        /// </summary>
        private void prepareRequest()
        {
            parsePath();
            Dictionary<string, string> qs = null;
            var queryDict = (Dictionary<string, string>)parsedPath["query"];
            var headers = (Dictionary<string, string>)request["headers"];

            if (request.ContainsKey("signQuery"))
            {
                // An empty or missing query is replaced by a new dictionary, which parsedPath then
                // holds so the signing parameters are kept.
                var query = parsedPath["query"] != null && queryDict.Count > 0 ? queryDict : new Dictionary<string, string>();
                parsedPath["query"] = query;
                queryDict = query;
                qs = query;

                if (credentials.ContainsKey("sessionToken"))
                {
                    qs["X-Amz-Security-Token"] = credentials["sessionToken"];
                }
                // A date already in the query is adopted as the cached timestamp instead of the
                // current time.
                if (qs.ContainsKey("X-Amz-Date"))
                {
                    datetime = qs["X-Amz-Date"];
                }
                else
                {
                    qs["X-Amz-Date"] = getTimeDate();
                }
                qs["X-Amz-Algorithm"] = "AWS4-HMAC-SHA256";
                qs["X-Amz-Credential"] = String.Format("{0}/{1}", credentials["accessKeyId"], getCredentialString());
                // The signed header list is taken at this point, before any header-mode additions;
                // in query mode those additions are skipped anyway.
                qs["X-Amz-SignedHeaders"] = getSignedHeaders();
            }
            else if (!request.ContainsKey("doNotModifyHeaders"))
            {
                if (request.ContainsKey("body") && request["body"] != null && !headers.ContainsKey("Content-Type") && !headers.ContainsKey("content-type"))
                {
                    // A body without a content type is labelled as form data.
                    headers["Content-Type"] = "application/x-www-form-urlencoded; charset=utf-8";
                }
                if (request.ContainsKey("body") && request["body"] != null && !headers.ContainsKey("Content-Length") && !headers.ContainsKey("content-length"))
                {
                    // Length counts UTF-8 bytes, not characters, so a body of "é" gives "2".
                    headers["Content-Length"] = Encoding.UTF8.GetBytes((string)request["body"]).Count().ToString();
                }
                if (credentials.ContainsKey("sessionToken") && !headers.ContainsKey("X-Amz-Security-Token") && !headers.ContainsKey("x-amz-security-token"))
                {
                    headers["X-Amz-Security-Token"] = credentials["sessionToken"];
                }
                // A caller-supplied X-Amz-Date sets the timestamp, keeping that header and the
                // signature in agreement.
                if (headers.ContainsKey("X-Amz-Date"))
                {
                    datetime = headers["X-Amz-Date"];
                }
                else
                {
                    headers["X-Amz-Date"] = getTimeDate();
                }
                // Any earlier Authorization header is removed so it is not itself signed or listed
                // in SignedHeaders.
                headers.Remove("Authorization");
                headers.Remove("authorization");
            }
        }

        private string getDate()
        {
            // The first eight characters of yyyyMMddTHHmmssZ are the yyyyMMdd date used in the
            // credential scope.
            return getTimeDate().Substring(0, 8);
        }

        private string getCredentialString()
        {
            // Gives the scope "<yyyyMMdd>/<region>/execute-api/aws4_request", shared by the string
            // to sign and the Credential value.
            return String.Format("{0}/{1}/{2}/aws4_request", getDate(), AWSAPIHandler.region, AWSAPIHandler.SERVICE);
        }

        /// <summary>
        /// Lowercased, sorted header names joined by ";", such as
        /// "content-length;content-type;host;x-amz-date".
        /// </summary>
        private string getSignedHeaders()
        {
            var headers = (Dictionary<string, string>)request["headers"];
            var keys = new List<string>();
            foreach (var key in headers)
            {
                keys.Add(key.Key.ToLower());
            }
            keys.Sort();
            return string.Join(";", keys.ToArray());
        }

        private string getTimeDate()
        {
            var headers = (Dictionary<string, string>)request["headers"];
            DateTime now = DateTime.UtcNow;
            // A Date header, when present, takes the place of the current time. A local time is
            // converted to UTC, and the regex strips ":" "-" and milliseconds, so
            // "yyyy-MM-ddTHH:mm:ssZ" becomes "yyyyMMddTHHmmssZ".
            if (datetime == null)
            {
                if (headers.ContainsKey("Date"))
                {
                    now = Convert.ToDateTime(headers["Date"]);
                }
                else if (headers.ContainsKey("date"))
                {
                    now = Convert.ToDateTime(headers["date"]);
                }
                if (now.Kind == DateTimeKind.Local)
                {
                    now = now.ToUniversalTime();
                }
                Regex re = new Regex("[:\\-]|\\.\\d{3}");
                datetime = re.Replace(DateTime.SpecifyKind(now, DateTimeKind.Utc).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture), "");
            }
            return datetime;
        }

        private void parsePath()
        {
            string path = request.ContainsKey("path") ? (string)request["path"] : "/";
            // Splits at the first "?": everything after it is parsed as the query, and everything
            // before it is the path.
            int queryIx = path.IndexOf("?");
            Dictionary<string, string> query = null;

            if (queryIx >= 0)
            {
                query = ZALVOTEC.Utils.Web.Util.parseQueryString(path.Substring(queryIx + 1, path.Length - queryIx - 1));
                path = path.Substring(0, queryIx);
            }
            Regex reVerifyRegex = new Regex("[^0-9A-Za-z!'()*\\-._~%/]");
            // Only a path holding characters outside the allowed set is re-encoded, segment by
            // segment with decoding first, so "a b/c" becomes "a%20b/c" and "%20" is not encoded a
            // second time.
            if (reVerifyRegex.Match(path).Success)
            {
                var encodedComponents = path.Split('/');
                for (int i = 0; i < encodedComponents.Length; i++)
                {
                    encodedComponents[i] = Uri.EscapeDataString(Uri.UnescapeDataString(encodedComponents[i]));
                }
                path = string.Join("/", encodedComponents);
            }
            parsedPath = new Dictionary<string, object>(){
                { "path", path },
                { "query", query }
            };
        }

        private string encodeRfc3986(string urlEncodedString)
        {
            Regex reRFC3986 = new Regex("[!'()*]");
            // Each of ! ' ( ) * is replaced throughout with %XX, so "(" becomes "%28" and "*"
            // becomes "%2A". The loop walks the original string, so a character already replaced
            // is simply matched again with no effect.
            foreach (var c in urlEncodedString)
            {
                if (reRFC3986.IsMatch(c.ToString()))
                {
                    int intValue = (int)c;
                    urlEncodedString = urlEncodedString.Replace(c.ToString(), String.Format("%{0}", intValue.ToString("X2")));
                }
            }
            return urlEncodedString;
        }

        public string ToHexString(byte[] data, bool lowercase)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < data.Length; i++)
            {
                // Two hex digits per byte, so 0x0F becomes "0f" in lowercase.
                sb.Append(data[i].ToString(lowercase ? "x2" : "X2"));
            }
            return sb.ToString();
        }
    }
}
