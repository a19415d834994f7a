/*
 * Stores one object per type key: Add throws if that type is already registered, and Get throws if
 * the type is missing or its object cannot be cast to T.
 */
using System;
using System.Collections.Generic;

public class DependencyContainer
{
    private Dictionary<Type, object> m_dependencyMap;

    public DependencyContainer()
    {
        m_dependencyMap = new Dictionary<Type, object>();
    }

    public void Add<T>(object a_dependency)
    {
        m_dependencyMap.Add(typeof(T), a_dependency);
    }

    public T Get<T>()
    {
        return (T) m_dependencyMap[typeof(T)];
    }
}
