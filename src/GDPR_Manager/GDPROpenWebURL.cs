/*
 * Opens the privacy URL held by GDPRStateManager in the platform browser, and does nothing when no
 * URL was loaded.
 */
using UnityEngine;

namespace GDPR_Manager
{
    public class GDPROpenWebURL : MonoBehaviour
    {
        public void OpenLink()
        {
            if (!string.IsNullOrEmpty(GDPRStateManager.GetPrivacyURL()))
            {
                Application.OpenURL(GDPRStateManager.GetPrivacyURL());
            }
        }
    }
}
