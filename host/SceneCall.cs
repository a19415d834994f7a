using System.Linq;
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
            // "Handler(2)": a persistent call with an int argument.
            var temp_parts = m_method.TrimEnd(')').Split('(');
            var temp_arguments = temp_parts.Skip(1).Select(a => (object)int.Parse(a)).ToArray();
            m_target.GetType().GetMethod(temp_parts[0], temp_arguments.Select(a => a.GetType()).ToArray()).Invoke(m_target, temp_arguments);
        }
    }
}
