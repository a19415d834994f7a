/*
 * Shows or hides a badge object from the summed counts of its handlers, and refreshes whenever the
 * manager signals an update while enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class UINotificationIconController : MonoBehaviour
{
    [SerializeField]
    private GameObject m_uiNotificationIcon;

    [SerializeField]
    private AbstractUINotificationHandler[] m_uiNotificationHandlers;

    private void OnEnable()
    {
        UINotificationManager.Instance.RegisterOnNotificationsUpdated(UpdateBadge);
        // Refresh at once so the badge matches the current counts without waiting for the next
        // update.
        UpdateBadge();
    }

    private void OnDisable()
    {
        UINotificationManager.Instance.UnRegisterOnNotificationsUpdated(UpdateBadge);
        UpdateBadge();
    }

    private void UpdateBadge()
    {
        int notificationCount = 0;
        // An empty handler array sums to zero and hides the badge; counts of 0 and 2 sum to 2 and
        // show it.
        foreach (var handler in m_uiNotificationHandlers)
        {
            notificationCount += handler.GetUINotificationCount();
        }

        m_uiNotificationIcon.SetActive(notificationCount > 0);
    }
}
