/*
 * Builds a MessageManager in Awake from the values of the public static fields of UIMessages, then
 * registers itself with ServiceLocator. Send, Subscribe and Unsubscribe forward to that manager by
 * message name.
 */
using UnityEngine;

public class MessageService : MonoBehaviour 
{
    MessageManager m_messageManager;

    #region lifecycle
    private void Awake()
    {
        var temp_messageConfigs = AbstractMessageConfig<UIMessages>.GetMessages();
        m_messageManager = new MessageManager(temp_messageConfigs);
        // Registration follows construction, so any caller that finds the service also finds its
        // manager set.
        ServiceLocator.AddService(GetType(), this);
    }
    #endregion

    #region api
    public void Send(string messageName, params object[] data)
    {
         m_messageManager.Send(messageName, data);
    }

    public void Subscribe(string messageName, MessageHandler callback)
    {
        m_messageManager.Subscribe(messageName, callback);
    }

    public void Unsubscribe(string messageName, MessageHandler callback)
    {
        m_messageManager.Unsubscribe(messageName, callback);
    }
    #endregion
   
}
