/*
 * Drives the consent gate at startup. It loads the stored versions and the local config, starts
 * the remote policy version check, and then either loads the configured scene straight away or
 * shows the query menu. The menu is skipped only when consent was stored earlier and no required
 * update applies. Accepting records the latest known version and the consent flag. Opting out runs
 * and clears the registered callbacks, clears the flag and loads the withdrawn scene, while the
 * back button quits the app whenever this component is enabled.
 */
using IxvoVia;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GDPR_Manager
{
    public class GDPRStateManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_queryMenu = default;

        [SerializeField]
        private GDPRLocalConfigLoader m_configLoader = default;

        [SerializeField]
        private GDPRVersionUpdateChecker m_gdprVersionUpdateChecker = default;

        [SerializeField]
        private GDPRVersionHelper m_gdprVersionHelper = default;

        /// <summary>
        /// Static, so GetPrivacyURL still returns the URL after a scene change.
        /// </summary>
        private static string m_privacyURL;

        private const string c_GDPRSaveStateString = "GDPRState";
        private const string c_GDPRWithDrawnSceneName = "GDPR Consent Withdrawn";

        private static event Action OnOptOut;

        void Awake()
        {
            // This must run before UpdateNotRequired is read, because it loads the stored versions
            // from PlayerPrefs.
            m_gdprVersionHelper.Init();

            bool wasGDPRPreviouslyAgreedTo = GetPlayerPrivacyPolicyAcceptedState();
            m_configLoader.LoadConfig();
            m_privacyURL = m_configLoader.URL;
            m_gdprVersionUpdateChecker.Init(m_configLoader.URL);

            if (wasGDPRPreviouslyAgreedTo && UpdateNotRequired)
            {
                LoadScene(m_configLoader.SceneToLoad);
            }
            else
            {
                m_queryMenu.SetActive(true);
            }
        }

        private void OnEnable()
        {
            GCBackButtonMessenger.RegisterListener(OnBackButton);
        }

        private void OnDisable()
        {
            GCBackButtonMessenger.DeRegisterListener(OnBackButton);
        }

        private void OnBackButton()
        {
            Debug.LogWarning("BACK BUTTON PRESSED");
            Application.Quit();
        }

        private bool UpdateNotRequired
        {
            // True unless a newer version exists and the stored minimum is above the accepted one;
            // for example, accepted 1.0, latest 1.2 and minimum 1.1 give false, so the query menu
            // is shown.
            get { return !(m_gdprVersionHelper.HasNewerVersion() && m_gdprVersionHelper.UpdateRequired()); }
        }

        public void AcceptButtonPress()
        {
            m_gdprVersionHelper.UpdateCurrentAcceptedVersion();
            SetPlayerPrivacyPolicyAcceptedState(true);

            LoadScene(m_configLoader.SceneToLoad);
        }

        public static string GetPrivacyURL()
        {
            if (!string.IsNullOrEmpty(m_privacyURL))
            {
                return m_privacyURL;
            }

            return string.Empty;
        }

        public static void AddOptOutAction(Action optOutMethod)
        {
            OnOptOut += optOutMethod;
        }

        public static void SetOptOut()
        {
            if (OnOptOut != null)
            {
                OnOptOut();
                // The callbacks run once; clearing the event means a later opt-out does not repeat
                // them unless they are added again.
                OnOptOut = null;
            }
            SetPlayerPrivacyPolicyAcceptedState(false);
            
            LoadScene(c_GDPRWithDrawnSceneName);
        }

        public static bool GetPlayerPrivacyPolicyAcceptedState()
        {
            // Any value other than 1, including a missing key, counts as not accepted.
            return PlayerPrefs.GetInt(c_GDPRSaveStateString, 0) == 1;
        }

        public static void SetPlayerPrivacyPolicyAcceptedState(bool a_isGDPRCompliant)
        {
            PlayerPrefs.SetInt(c_GDPRSaveStateString, a_isGDPRCompliant ? 1 : 0);
        }

        private static void LoadScene(string a_sceneName)
        {
            SceneManager.LoadScene(a_sceneName, LoadSceneMode.Single);
        }
    }
}
