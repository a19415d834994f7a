using System;

/// <summary>
/// Tells the listeners (Argo's sync state) when a DataFactory saves data marked dirty.
/// </summary>
public static class DataFactoryEventHelper
{
    private static Action m_onSave;

    public static void AddListenerOnSave(Action a_listener)
    {
        m_onSave += a_listener;
    }

    public static void OnSave()
    {
        if (m_onSave != null)
        {
            m_onSave();
        }
    }
}
