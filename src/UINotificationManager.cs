using System;
using System.Collections.Generic;

/// <summary>
/// The UI notification badges: each notification is an ID (an item's, or a panel's) in a group,
/// kept in its own save file until it is cleared. Listeners hear each state update.
/// </summary>
public class UINotificationManager
{
    public enum UINotificationGroup
    {
        SKINS,
        TOPPERS,
        TRAILS,
        WHEELS,
        UPGRADES
    }

    /// <summary>
    /// The saved notifications, as matching lists of IDs and groups.
    /// </summary>
    [Serializable]
    public class UINotificationData
    {
        public List<string> m_ids = new List<string>();
        public List<UINotificationGroup> m_groups = new List<UINotificationGroup>();
    }

    private const string c_dataFileName = "UINotificationDataFactory";

    private static UINotificationManager s_instance;

    private readonly DataFactory<UINotificationData> m_dataFactory = new DataFactory<UINotificationData>(c_dataFileName);

    private Action m_onNotificationsUpdated;

    public static UINotificationManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new UINotificationManager();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// An ID already notified is not added twice. With a_saveAndUpdate the state is saved and the
    /// listeners told.
    /// </summary>
    public void SendUINotification(string a_id, UINotificationGroup a_group, bool a_saveAndUpdate)
    {
        if (!m_dataFactory.Data.m_ids.Contains(a_id))
        {
            m_dataFactory.Data.m_ids.Add(a_id);
            m_dataFactory.Data.m_groups.Add(a_group);
        }
        if (a_saveAndUpdate)
        {
            SaveAndUpdateState(false);
        }
    }

    public void ClearUINotification(string a_id, bool a_saveAndUpdate = true)
    {
        int temp_index = m_dataFactory.Data.m_ids.IndexOf(a_id);
        if (temp_index >= 0)
        {
            m_dataFactory.Data.m_ids.RemoveAt(temp_index);
            m_dataFactory.Data.m_groups.RemoveAt(temp_index);
        }
        if (a_saveAndUpdate)
        {
            SaveAndUpdateState(false);
        }
    }

    public int GetUINotificationCount(string a_id)
    {
        return m_dataFactory.Data.m_ids.Contains(a_id) ? 1 : 0;
    }

    public int GetUINotificationCount(UINotificationGroup a_group)
    {
        return m_dataFactory.Data.m_groups.FindAll(temp_group => temp_group == a_group).Count;
    }

    /// <summary>
    /// a_setDataDirty marks the save as player data for the cloud sync.
    /// </summary>
    public void SaveAndUpdateState(bool a_setDataDirty)
    {
        m_dataFactory.Save(a_setDataDirty);
        if (m_onNotificationsUpdated != null)
        {
            m_onNotificationsUpdated();
        }
    }

    public void RegisterOnNotificationsUpdated(Action a_callback)
    {
        m_onNotificationsUpdated += a_callback;
    }

    public void UnRegisterOnNotificationsUpdated(Action a_callback)
    {
        m_onNotificationsUpdated -= a_callback;
    }
}
