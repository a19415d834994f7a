using System.Collections.Generic;

/// <summary>
/// Finds a message by its name and hands a send or a subscription on to it. A name that matches
/// no message is ignored.
/// </summary>
public class MessageManager
{
    private readonly Dictionary<string, IMessage> m_messages = new Dictionary<string, IMessage>();

    public MessageManager(List<IMessage> a_messages)
    {
        foreach (var temp_message in a_messages)
        {
            m_messages[temp_message.type] = temp_message;
        }
    }

    public void Send(string a_messageName, params object[] a_data)
    {
        IMessage temp_message;
        if (m_messages.TryGetValue(a_messageName, out temp_message))
        {
            temp_message.Send(a_data);
        }
    }

    public void Subscribe(string a_messageName, MessageHandler a_callback)
    {
        IMessage temp_message;
        if (m_messages.TryGetValue(a_messageName, out temp_message))
        {
            temp_message.AddSubscriber(a_callback);
        }
    }

    public void Unsubscribe(string a_messageName, MessageHandler a_callback)
    {
        IMessage temp_message;
        if (m_messages.TryGetValue(a_messageName, out temp_message))
        {
            temp_message.RemoveSubscriber(a_callback);
        }
    }
}
