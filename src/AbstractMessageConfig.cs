/*
 * Builds a message list from the public static fields of the type argument T, wrapping the text of
 * each field's value in a new Message.
 */
using System.Collections.Generic;
using System.Reflection;

public abstract class AbstractMessageConfig<T>
{
    protected AbstractMessageConfig()
    {
    }

    public static List<IMessage> GetMessages()
    {
        var temp_type = typeof(T);

        FieldInfo[] temp_fieldInfo = temp_type.GetFields(BindingFlags.Static | BindingFlags.Public);

        var temp_messages = new List<IMessage>();

        foreach (var field in temp_fieldInfo)
        {
            // Passing null to GetValue reads a static field; a field whose value is null throws at
            // ToString.
            temp_messages.Add(new Message(field.GetValue(null).ToString()));
        }

        return temp_messages;
    }
}
