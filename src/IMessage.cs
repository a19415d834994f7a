/*
 * String-typed message with add and remove subscriber and Send, all using variable-length object
 * arrays.
 */
using UnityEngine;
public delegate void MessageHandler(params object[] data);


public interface IMessage
{
    string type
    {
        get;
    }
    void AddSubscriber(MessageHandler callback);
    void RemoveSubscriber(MessageHandler callback);
    void Send(params object[] data);
}
