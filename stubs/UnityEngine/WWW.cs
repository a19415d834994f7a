// Stand-in for Unity's UnityEngine.WWW: a GET sent through UnityWebRequest at construction;
// EscapeURL and UnEscapeURL are URL form encoding ("+" for a space).
using System.Net;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW
    {
        readonly UnityWebRequest m_request;

        public WWW(string url)
        {
            m_request = UnityWebRequest.Get(url);
            m_request.SendWebRequest();
        }

        public bool isDone
        {
            get { return m_request.isDone; }
        }

        /// <summary>Empty until done.</summary>
        public string text
        {
            get { return isDone ? m_request.downloadHandler.text : ""; }
        }

        /// <summary>Null until done, and when it succeeded.</summary>
        public string error
        {
            get { return isDone ? m_request.error : null; }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }
}
