using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's side of the screen: finds the objects a person names, passes their taps,
    /// presses and contacts in, and reads the screen back (the active UI objects and their texts).
    /// A name is an object's name, or the end of its path (a/b/c) when the name alone is
    /// ambiguous; "#n" after it picks the n-th of several (clones share their name).
    /// </summary>
    internal static class Player
    {
        public static GameObject Find(string a_name)
        {
            var temp_parts = a_name.Split('#');
            var temp_found = Engine.AllGameObjects()
                .Where(g => g.activeInHierarchy && (g.name == temp_parts[0] || PathOf(g).EndsWith("/" + temp_parts[0])))
                .ToList();
            if (temp_found.Count == 0) throw new ArgumentException("Nothing named '" + temp_parts[0] + "' is on the screen.");
            if (temp_parts.Length > 1) return temp_found[int.Parse(temp_parts[1]) - 1];
            if (temp_found.Count > 1)
            {
                throw new ArgumentException("'" + a_name + "' is ambiguous: " + string.Join(", ", temp_found.Take(6).Select(PathOf)) + (temp_found.Count > 6 ? ", ..." : ""));
            }
            return temp_found[0];
        }

        static string PathOf(GameObject a_object)
        {
            var temp_parent = a_object.transform.parent;
            return temp_parent == null ? a_object.name : PathOf(temp_parent.gameObject) + "/" + a_object.name;
        }

        #region input
        /// <summary>A tap: the pointer goes down and up on it, and its button (if it can be pressed) is clicked.</summary>
        public static void Tap(string a_name)
        {
            var temp_object = Find(a_name);
            Press(temp_object);
            Release(temp_object);
            var temp_button = temp_object.GetComponent<Button>();
            if (temp_button != null && temp_button.interactable && temp_button.isActiveAndEnabled) Safely(temp_button.onClick.Invoke);
        }

        public static void Press(string a_name)
        {
            Press(Find(a_name));
        }

        public static void Release(string a_name)
        {
            Release(Find(a_name));
        }

        static void Press(GameObject a_object)
        {
            foreach (var temp_handler in a_object.GetComponents<IPointerEnterHandler>()) Safely(() => temp_handler.OnPointerEnter(new PointerEventData()));
            foreach (var temp_handler in a_object.GetComponents<IPointerDownHandler>()) Safely(() => temp_handler.OnPointerDown(new PointerEventData()));
        }

        static void Release(GameObject a_object)
        {
            foreach (var temp_handler in a_object.GetComponents<IPointerUpHandler>()) Safely(() => temp_handler.OnPointerUp(new PointerEventData()));
            foreach (var temp_handler in a_object.GetComponents<IPointerExitHandler>()) Safely(() => temp_handler.OnPointerExit(new PointerEventData()));
        }

        /// <summary>
        /// Two objects touch: each collider touches the other from now on, and both objects hear
        /// OnTriggerEnter2D with the other's collider.
        /// </summary>
        public static void Contact(string a_first, string a_second)
        {
            var temp_first = Find(a_first).GetComponent<Collider2D>();
            var temp_second = Find(a_second).GetComponent<Collider2D>();
            temp_first.m_touching.Add(temp_second);
            temp_second.m_touching.Add(temp_first);
            foreach (var temp_pair in new[] { new[] { temp_first, temp_second }, new[] { temp_second, temp_first } })
            {
                foreach (var temp_behaviour in temp_pair[0].GetComponents<MonoBehaviour>().Where(b => b.isActiveAndEnabled))
                {
                    Engine.CallMessage(temp_behaviour, "OnTriggerEnter2D", temp_pair[1]);
                }
            }
        }

        /// <summary>A handler's exception is logged, as Unity does, and play goes on.</summary>
        static void Safely(Action a_action)
        {
            try
            {
                a_action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }
        #endregion

        #region screen
        /// <summary>
        /// The screen as a person reads it: the active objects that show text or can be pressed,
        /// under the objects that hold them, indented; [name] marks a button.
        /// </summary>
        public static string Screen()
        {
            var temp_text = new StringBuilder();
            foreach (var temp_root in Engine.AllGameObjects().Where(g => g.transform.parent == null))
            {
                Print(temp_root, 0, temp_text);
            }
            return temp_text.ToString();
        }

        static bool Print(GameObject a_object, int a_depth, StringBuilder a_text)
        {
            if (!a_object.activeInHierarchy) return false;
            var temp_line = Describe(a_object);
            var temp_children = new StringBuilder();
            for (int i = 0; i < a_object.transform.childCount; i++)
            {
                Print(a_object.transform.GetChild(i).gameObject, a_depth + 1, temp_children);
            }
            if (temp_line == null && temp_children.Length == 0) return false;
            a_text.Append(' ', a_depth * 2).AppendLine(temp_line ?? a_object.name);
            a_text.Append(temp_children);
            return true;
        }

        static string Describe(GameObject a_object)
        {
            var temp_parts = new List<string>();
            var temp_button = a_object.GetComponent<Button>();
            bool temp_pressable = temp_button != null || a_object.GetComponents<IPointerDownHandler>().Any();
            temp_parts.Add(temp_pressable ? "[" + a_object.name + "]" + (temp_button != null && !temp_button.interactable ? " (disabled)" : "") : a_object.name);
            var temp_label = a_object.GetComponent<Text>() != null ? a_object.GetComponent<Text>().text
                : a_object.GetComponent<TextMeshProUGUI>() != null ? a_object.GetComponent<TextMeshProUGUI>().text : null;
            if (temp_label != null) temp_parts.Add("\"" + temp_label.Replace("\n", " ") + "\"");
            var temp_image = a_object.GetComponent<Image>();
            if (temp_image != null && temp_image.fillAmount < 1f) temp_parts.Add((int)Math.Round(temp_image.fillAmount * 100f) + "%");
            return temp_parts.Count > 1 || temp_pressable ? string.Join(" ", temp_parts) : null;
        }
        #endregion
    }
}
