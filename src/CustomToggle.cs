using System;
using UnityEngine;

/// <summary>
/// An on/off switch: a press flips it, and its on and off objects show the state.
/// </summary>
public class CustomToggle : MonoBehaviour
{
    [SerializeField] private bool m_state;
    [SerializeField] private GameObject m_onObject;
    [SerializeField] private GameObject m_offObject;

    public event Action<bool> ValueChanged;

    /// <summary>
    /// ValueChanged is raised only when the state changes while the toggle is active and enabled,
    /// so setting the state it already has does not echo back to the listeners.
    /// </summary>
    public bool State
    {
        get { return m_state; }
        set
        {
            bool temp_isChanged = m_state != value;
            m_state = value;
            m_onObject.SetActive(value);
            m_offObject.SetActive(!value);

            if (temp_isChanged && isActiveAndEnabled && ValueChanged != null)
            {
                ValueChanged(value);
            }
        }
    }

    public void OnTogglePressed()
    {
        State = !m_state;
    }
}
