/*
 * Static registry from a key object to one service; components add themselves and callers fetch
 * them with GetService<T>, which looks up typeof(T).
 */
using System.Collections.Generic;
using UnityEngine;

public static class ServiceLocator
{
    public static T GetService<T>()
    {
        try
        {
            return (T)services[typeof(T)];
        }
        catch (KeyNotFoundException)
        {
            // A missing key becomes a UnityException; a stored object of another type throws
            // InvalidCastException instead.
            throw new UnityException("The requested service is not registered");
        }
    }

    public static void AddService(object type, object service)
    {
        // A key that is already registered makes Add throw.
        services.Add(type, service);
    }

    static IDictionary<object, object> services = new Dictionary<object, object>();
}
