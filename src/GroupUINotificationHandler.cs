/*
 * Reports the notification count of one serialized group by asking the shared manager instance.
 */
using UnityEngine;

public class GroupUINotificationHandler : AbstractUINotificationHandler
{
    /// <summary>
    /// The group is chosen in the Inspector, and its count is what this handler reports.
    /// </summary>
    [SerializeField]
    private UINotificationManager.UINotificationGroup m_aggregationGroup;

    public override int GetUINotificationCount()
    {
        return UINotificationManager.Instance.GetUINotificationCount(m_aggregationGroup);
    }

    public override void OnUINotificationClicked()
    {
    }
}
