using System.Collections.Generic;

/// <summary>
/// A named message and its subscribers; Send calls each subscriber in the order it subscribed.
/// </summary>
public class Message : IMessage
{
    private readonly string m_type;
    private readonly List<MessageHandler> m_subscribers = new List<MessageHandler>();

    public Message(string a_type)
    {
        m_type = a_type;
    }

    public string type
    {
        get { return m_type; }
    }

    public void AddSubscriber(MessageHandler a_callback)
    {
        m_subscribers.Add(a_callback);
    }

    public void RemoveSubscriber(MessageHandler a_callback)
    {
        m_subscribers.Remove(a_callback);
    }

    public void Send(params object[] a_data)
    {
        // A copy, so a subscriber may unsubscribe (or subscribe) while the message is sent.
        foreach (var temp_subscriber in m_subscribers.ToArray())
        {
            temp_subscriber(a_data);
        }
    }
}
