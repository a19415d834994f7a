namespace IxvoVia.DeepLinking
{
    using UnityEngine;

    /// <summary>
    ///  Holds the state executed from a notification.  Define concrete classes of different types and map
    ///  them to the notification using 
    ///  NotificationsData.Instance.NotificationsMap.Add(originalPunId, instance.type.ActionName());
    /// </summary>
    public abstract class AbstractNotificationAction : MonoBehaviour
    {
        /// <summary>
        /// The string returned here is the key that links a notification to its action, so it must
        /// be unique across subclasses.
        /// </summary>
        public abstract string ActionName();
        /// <summary>
        /// a_data is a params array and may be empty. Implementations must check its length before
        /// reading it.
        /// </summary>
        public abstract void HandleEventAction(string a_value, params object[] a_data);
    }
}
