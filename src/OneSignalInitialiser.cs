/*
 * At scene start, initialises OneSignal push notifications with user privacy consent required,
 * passes the stored privacy-policy acceptance as that consent, and shows notifications while the
 * app is in focus. It also registers SetOptOutOneSignal with the GDPR manager, so opting out
 * withdraws consent and unsubscribes.
 */
using UnityEngine;

public class OneSignalInitialiser : MonoBehaviour
{
    #region Public Methods
    public static void SetOptOutOneSignal()
    {
        OneSignal.UserDidProvideConsent(false);
        OneSignal.SetSubscription(false);
    }
    #endregion

    #region Private Methods
    private void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null).HandleNotificationOpened(HandleNotificationOpened)
            .SetRequiresUserPrivacyConsent(true)
            .EndInit();
        OneSignal.UserDidProvideConsent(GDPR_Manager.GDPRStateManager.GetPlayerPrivacyPolicyAcceptedState());

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

        GDPR_Manager.GDPRStateManager.AddOptOutAction(SetOptOutOneSignal);
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result) { }
    #endregion
}
