/*
 * Base for components that report a pending notification count and handle clicks.
 */
using UnityEngine;

public abstract class AbstractUINotificationHandler : MonoBehaviour
{
    public abstract int GetUINotificationCount();
    public abstract void OnUINotificationClicked();
}
