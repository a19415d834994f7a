/*
 * Tracks three policy versions in PlayerPrefs: the one the player accepted, the latest one seen
 * online and the minimum required, each defaulting to 0.0. Init loads all three and must come
 * before the queries, which dereference them. SetLatestVersion and UpdateCurrentAcceptedVersion
 * save the accepted and latest values. The minimum is only read here; GDPRRemoteConfigHelper
 * writes it.
 */
using MajorMinor = GDPR_Manager.GDPRVersion;
using UnityEngine;

namespace GDPR_Manager
{
    public class GDPRVersionHelper : MonoBehaviour
    {
        private MajorMinor m_currentAcceptedVersion;
        private MajorMinor m_latestAvailableVersion;
        private MajorMinor m_minVersionRequired;
        
        private const string c_currentVersionFileName = "GDPRCurrentVersion";
        private const string c_latestVersionFileName = "GDPRLatestVersion";
        public const string c_minVersionFileName = "GDPRMinVersion";

        public void Init()
        {
            LoadState();
        }

        private void SaveState()
        {
            var currentVersionAsString = m_currentAcceptedVersion.ToString();
            PlayerPrefs.SetString(c_currentVersionFileName, currentVersionAsString);

            var latestVersionAsString = m_latestAvailableVersion.ToString();
            PlayerPrefs.SetString(c_latestVersionFileName, latestVersionAsString);
        }

        private void LoadState()
        {
            // A stored string that fails to parse gives an invalid version with zero fields, which
            // compares as 0.0.
            var currentVersionAsString = PlayerPrefs.GetString(c_currentVersionFileName, "0.0");
            m_currentAcceptedVersion = new MajorMinor(currentVersionAsString);
            var latestVersionAsString = PlayerPrefs.GetString(c_latestVersionFileName, "0.0");
            m_latestAvailableVersion = new MajorMinor(latestVersionAsString);
            var minVersionAsString = PlayerPrefs.GetString(c_minVersionFileName, "0.0");
            m_minVersionRequired = new MajorMinor(minVersionAsString);
        }

        public bool HasNewerVersion()
        {
            return m_currentAcceptedVersion < m_latestAvailableVersion;
        }

        public bool UpdateRequired()
        {
            // Both conditions must hold; for example, accepted 1.0, minimum 1.1 and latest 1.0
            // give false, since nothing newer is there to accept.
            return m_currentAcceptedVersion < m_minVersionRequired && m_latestAvailableVersion >= m_minVersionRequired;
        }

        public void SetLatestVersion(string a_latestVersion)
        {
            var tempVersion = new MajorMinor(a_latestVersion);
            if (tempVersion.IsValid)
            {
                m_latestAvailableVersion = tempVersion;
            }
            // This saves even when the new string was invalid, keeping the previous latest value.
            SaveState();
        }

        public void UpdateCurrentAcceptedVersion()
        {
            // Built through a string, so the accepted version is a separate object from the latest
            // one.
            m_currentAcceptedVersion = new MajorMinor(m_latestAvailableVersion.ToString());
            SaveState();
        }
    }
}
