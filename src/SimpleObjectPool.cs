using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out copies of a prefab, reusing any it made that has since been hidden.
/// </summary>
public class SimpleObjectPool : MonoBehaviour
{
    [SerializeField] private GameObject m_prefab;

    private List<GameObject> m_objects = new List<GameObject>();

    /// <summary>
    /// An inactive pooled object, or a new one under this object; either is returned active.
    /// </summary>
    public GameObject GetObject()
    {
        GameObject temp_object = m_objects.Find(o => !o.activeSelf);
        if (temp_object == null)
        {
            temp_object = Instantiate(m_prefab, transform);
            m_objects.Add(temp_object);
        }

        temp_object.SetActive(true);
        return temp_object;
    }
}
