/*
 * Fetches the privacy policy page through GCWebRequest and reads the policy version from a meta
 * tag in the page head. The extracted text goes to GDPRVersionHelper.SetLatestVersion, which keeps
 * the previous latest version when the text doesn't parse, including the case where no tag is
 * found. A failed request only logs an error.
 */
using DalmeTor.Utility;
using HtmlAgilityPack;
using UnityEngine;

namespace GDPR_Manager
{
    public class GDPRVersionUpdateChecker : MonoBehaviour
    {
        private const string c_nodeToSelect = "//head/meta";
        private const string c_metaNameToMatch = "gdpr_policy_version";
        private const string c_metaAttributeToMatch = "content";

        [SerializeField]
        private GCWebRequest m_gcWebRequest;

        [SerializeField]
        private GDPRVersionHelper m_gdprVersionHelper;

        public void Init(string a_url)
        {
            m_gcWebRequest.Init(a_url,
                OnWebRequestSuccess,
                OnWebRequestFailure);
        }

        private void OnWebRequestSuccess(UnityEngine.Networking.DownloadHandler a_downloadHandler)
        {
            var version = ExtractVersionFromPage(a_downloadHandler.text);
            Debug.Log("Version = " + version);

            m_gdprVersionHelper.SetLatestVersion(version);
        }

        private void OnWebRequestFailure()
        {
            Debug.LogError("Web request was unsuccessful");
        }

        private static string ExtractVersionFromPage(string a_html)
        {
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(a_html);

            var nodes = htmlDocument.DocumentNode.SelectNodes(c_nodeToSelect);
            bool foundNameToMatch = false;
            // SelectNodes returns null when nothing matches, and the loop condition covers that
            // case.
            for(int i = 0; nodes != null && i < nodes.Count; ++i)
            {
                HtmlNode node = nodes[i];
                foreach(HtmlAttribute attribute in node.Attributes)
                {
                    // Any attribute whose value equals the name matches, not only a name
                    // attribute; for example, <meta name="gdpr_policy_version" content="1.2">
                    // yields 1.2.
                    if(attribute.Value == c_metaNameToMatch)
                    {
                        foundNameToMatch = true;
                        break;
                    }
                }

                if(foundNameToMatch)
                {
                    foreach (HtmlAttribute attribute in node.Attributes)
                    {
                        if (attribute.Name == c_metaAttributeToMatch)
                        {
                            Debug.Log("found version number: " + attribute.Value);
                            // Returned as raw text; parsing and validation happen in
                            // SetLatestVersion.
                            return attribute.Value;
                        }
                    }
                }
            }

            Debug.LogError("Unable to find version number in the provided html page");
            return string.Empty;
        }
    }
}
