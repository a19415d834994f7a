using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Amazon.Runtime;
using Xunit;
using ZALVOTEC.Amazon;

namespace Game.Tests
{
    /// <summary>
    /// The Argo API's SigV4 signing, checked against the AWS SigV4 test suite's "get-vanilla" case.
    /// The signer's service is fixed to "execute-api" where the suite uses "service", so the
    /// published canonical request is signed here for both scopes: "service" must give the
    /// published signature, "execute-api" must give the signer's.
    /// </summary>
    public class AwsSigningTests
    {
        const string c_accessKey = "AKIDEXAMPLE";
        const string c_secret = "wJalrXUtnFEMI/K7MDENG+bPxRfiCYEXAMPLEKEY";
        const string c_date = "20150830T123600Z";

        static string Hex(byte[] a_bytes)
        {
            return Convert.ToHexString(a_bytes).ToLowerInvariant();
        }

        /// <summary>SigV4 of a canonical request for the suite's date and region (AWS's published key chain).</summary>
        static string Sign(string a_canonicalRequest, string a_service)
        {
            byte[] temp_key = Encoding.UTF8.GetBytes("AWS4" + c_secret);
            foreach (string temp_part in new[] { "20150830", "us-east-1", a_service, "aws4_request" })
            {
                temp_key = new HMACSHA256(temp_key).ComputeHash(Encoding.UTF8.GetBytes(temp_part));
            }
            string temp_toSign = "AWS4-HMAC-SHA256\n" + c_date + "\n20150830/us-east-1/" + a_service + "/aws4_request\n" + Hex(SHA256.HashData(Encoding.UTF8.GetBytes(a_canonicalRequest)));
            return Hex(new HMACSHA256(temp_key).ComputeHash(Encoding.UTF8.GetBytes(temp_toSign)));
        }

        static Dictionary<string, object> SignRequest(Dictionary<string, object> a_request, Dictionary<string, string> a_credentials)
        {
            // As Platform builds it: the handler's constructor sets the host and region the signer reads.
            new AWSAPIHandler("https://example.amazonaws.com", "us-east-1", new ImmutableCredentials(c_accessKey, c_secret, string.Empty));
            return new AWSSigner(a_request, a_credentials).sign();
        }

        [Fact]
        public void AwsSigningOfGetVanillaMatchesThePublishedSignature()
        {
            const string temp_vanilla = "GET\n/\n\nhost:example.amazonaws.com\nx-amz-date:20150830T123600Z\n\nhost;x-amz-date\ne3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855";
            Assert.Equal("5fa00fa31553b73ebf1942676e86291e8372ff2a2260956d9b8aae1d763fbf31", Sign(temp_vanilla, "service"));

            var temp_signed = SignRequest(
                new Dictionary<string, object> { { "path", "/" }, { "method", "GET" }, { "headers", new Dictionary<string, string> { { "X-Amz-Date", c_date } } } },
                new Dictionary<string, string> { { "accessKeyId", c_accessKey }, { "secretAccessKey", c_secret } });

            Assert.Equal("AWS4-HMAC-SHA256 Credential=AKIDEXAMPLE/20150830/us-east-1/execute-api/aws4_request,SignedHeaders=host;x-amz-date,Signature=" + Sign(temp_vanilla, "execute-api"),
                ((Dictionary<string, string>)temp_signed["headers"])["Authorization"]);
            Assert.Equal("example.amazonaws.com", temp_signed["hostname"]);
            Assert.Equal("/", temp_signed["path"]);
        }

        /// <summary>
        /// An Argo call: a PUT of a JSON body to a method path, with the Cognito session token
        /// (empty here, as the sign-in stand-in gives it); the body's type, length and hash and the
        /// token header are all signed.
        /// </summary>
        [Fact]
        public void AwsSigningOfAnArgoPutSignsBodyAndSessionToken()
        {
            const string temp_canonical = "PUT\n/getUserData\n\ncontent-length:2\ncontent-type:application/x-www-form-urlencoded; charset=utf-8\nhost:example.amazonaws.com\nx-amz-date:20150830T123600Z\nx-amz-security-token:\n\n"
                + "content-length;content-type;host;x-amz-date;x-amz-security-token\n44136fa355b3678a1146ad16f7e8649e94fb4fc21fe77e8310c060f61caaff8a";

            var temp_signed = SignRequest(
                new Dictionary<string, object> { { "path", "/getUserData" }, { "method", "PUT" }, { "body", "{}" }, { "headers", new Dictionary<string, string> { { "X-Amz-Date", c_date } } } },
                new Dictionary<string, string> { { "accessKeyId", c_accessKey }, { "secretAccessKey", c_secret }, { "sessionToken", string.Empty } });

            Assert.EndsWith(",SignedHeaders=content-length;content-type;host;x-amz-date;x-amz-security-token,Signature=" + Sign(temp_canonical, "execute-api"),
                ((Dictionary<string, string>)temp_signed["headers"])["Authorization"]);
        }
    }
}
