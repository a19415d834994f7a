// Stand-in for Unity's UnityEngine.Networking.DownloadHandler: holds the bytes a request received.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_data = new byte[0];

        /// <summary>The received bytes as UTF-8; empty when nothing came.</summary>
        public string text
        {
            get { return Encoding.UTF8.GetString(m_data); }
        }
    }
}
