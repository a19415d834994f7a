// Stand-in for the Firebase Unity SDK's Firebase.RemoteConfig.ConfigInfo and LastFetchStatus: the
// outcome and time of the last fetch. FetchTime throws until a fetch has succeeded.
using System;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public class ConfigInfo
    {
        internal DateTime? m_fetchTime;

        public ConfigInfo()
        {
            LastFetchStatus = LastFetchStatus.Failure;
        }

        public LastFetchStatus LastFetchStatus { get; internal set; }

        public DateTime FetchTime
        {
            get
            {
                if (!m_fetchTime.HasValue)
                {
                    throw new InvalidOperationException("Remote config has never been fetched.");
                }
                return m_fetchTime.Value;
            }
        }
    }
}
