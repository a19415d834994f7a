using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// A call the scene file wires to a button (its onClick's persistent listener, or an event
    /// trigger's pointer down or up): it calls a public handler of a component. Kept as a component,
    /// so a prefab's clone calls its own copy of the target.
    /// </summary>
    internal class SceneCall : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Component m_target;
        public string m_method;
        public string m_trigger;

        private void Awake()
        {
            if (m_trigger != "click") return;
            var temp_customButton = GetComponent<CustomButton>();
            if (temp_customButton != null)
            {
                if (temp_customButton.m_onClick == null) temp_customButton.m_onClick = new UnityEngine.Events.UnityEvent();
                temp_customButton.m_onClick.AddListener(Call);
            }
            else
            {
                GetComponent<Button>().onClick.AddListener(Call);
            }
        }

        public void OnPointerDown(PointerEventData a_eventData)
        {
            if (m_trigger == "down") Call();
        }

        public void OnPointerUp(PointerEventData a_eventData)
        {
            if (m_trigger == "up") Call();
        }

        private void Call()
        {
            m_target.GetType().GetMethod(m_method, Type.EmptyTypes).Invoke(m_target, null);
        }
    }
}
