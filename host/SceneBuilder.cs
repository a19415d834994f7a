using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Builds a scene as its scene file would be. The game's components are added in the order
    /// Unity runs their scripts (the Engine awakens them in that order when the scene's builder
    /// returns); Wire then sets every serialized field left unset: a component of the scene, a view
    /// (a child object named after the field, carrying that component), a sub-view (a child with
    /// that game component, wired the same way), a data asset, a blank art placeholder, a plain
    /// class, or an empty list. What the scene file says of every component of a type (the
    /// components sharing its object, the length of a list, the buttons wired to its handlers, the
    /// animation events of its animators) is given per type before the components are made.
    /// </summary>
    internal class SceneBuilder
    {
        const BindingFlags c_fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static readonly Assembly GameAssembly = typeof(AppMain).Assembly;

        readonly List<Component> m_scene = new List<Component>();
        readonly List<Component> m_toWire = new List<Component>();
        readonly Dictionary<string, Tuple<int, Type[]>> m_counts = new Dictionary<string, Tuple<int, Type[]>>();
        readonly Dictionary<Type, Type[]> m_together = new Dictionary<Type, Type[]>();
        readonly Dictionary<Type, string[]> m_clicks = new Dictionary<Type, string[]>();
        readonly List<KeyValuePair<Type, string[]>> m_typeRules = new List<KeyValuePair<Type, string[]>>();
        readonly List<Tuple<Type, string, string, Type>> m_stateBehaviours = new List<Tuple<Type, string, string, Type>>();
        readonly List<Tuple<Type, string, string, string>> m_loops = new List<Tuple<Type, string, string, string>>();
        GameObject m_prefabHolder;

        #region building
        /// <summary>One object carrying the components (and those they need beside them), named after the first.</summary>
        public GameObject Add(params Type[] a_types)
        {
            var temp_object = new GameObject(a_types[0].Name);
            foreach (var temp_type in a_types) AddComponent(temp_object, temp_type, m_scene);
            return temp_object;
        }

        /// <summary>A prefab the game instantiates: kept under an inactive holder, so it never runs itself.</summary>
        public GameObject Prefab(string a_name, params Type[] a_types)
        {
            if (m_prefabHolder == null)
            {
                m_prefabHolder = new GameObject("Prefabs");
                m_prefabHolder.SetActive(false);
            }
            var temp_prefab = NewChild(m_prefabHolder.transform, a_name);
            foreach (var temp_type in a_types) AddComponent(temp_prefab, temp_type, null);
            DataAssets.Prefabs[a_name] = temp_prefab;
            return temp_prefab;
        }

        /// <summary>Adds a component with those it requires and those given to go with it; all are wired later.</summary>
        Component AddComponent(GameObject a_object, Type a_type, List<Component> a_scene)
        {
            Type[] temp_together;
            var temp_before = a_object.GetComponents<Component>();
            var temp_component = a_object.GetComponent(a_type) ?? a_object.AddComponent(a_type);
            if (m_together.TryGetValue(a_type, out temp_together))
            {
                foreach (var temp_type in temp_together.Where(t => a_object.GetComponent(t) == null)) a_object.AddComponent(temp_type);
            }
            foreach (var temp_added in a_object.GetComponents<Component>().Except(temp_before))
            {
                if (a_scene != null) a_scene.Add(temp_added);
                m_toWire.Add(temp_added);
            }
            return temp_component;
        }

        /// <summary>The scene's component of that type (the first, in creation order).</summary>
        public T Get<T>()
        {
            return m_scene.OfType<T>().FirstOrDefault();
        }

        /// <summary>Every component of the scene of that type, in creation order.</summary>
        public List<T> All<T>()
        {
            return m_scene.OfType<T>().ToList();
        }

        /// <summary>Sets a serialized field by name (the value the scene file holds).</summary>
        public SceneBuilder Set(object a_target, string a_field, object a_value)
        {
            FindField(a_target.GetType(), a_field).SetValue(a_target, a_value);
            return this;
        }

        /// <summary>
        /// The object at a path below a_owner: its first part is a view field (made now if unset)
        /// or a child, the others children, made when missing; "." is a_owner's own object.
        /// </summary>
        public GameObject Child(Component a_owner, string a_path)
        {
            var temp_parts = a_path.Split('/').Where(p => p != ".").ToArray();
            var temp_object = a_owner.gameObject;
            var temp_field = temp_parts.Length == 0 ? null : FindField(a_owner.GetType(), temp_parts[0]);
            if (temp_field != null)
            {
                var temp_value = temp_field.GetValue(a_owner) as Object;
                if (!temp_value)
                {
                    temp_value = Make(temp_field.FieldType, temp_field.Name, a_owner);
                    temp_field.SetValue(a_owner, temp_value);
                }
                temp_object = temp_value as GameObject ?? ((Component)temp_value).gameObject;
                temp_parts = temp_parts.Skip(1).ToArray();
            }
            foreach (var temp_part in temp_parts)
            {
                var temp_child = temp_object.transform.Find(temp_part);
                temp_object = temp_child != null ? temp_child.gameObject : NewChild(temp_object.transform, temp_part);
            }
            return temp_object;
        }

        /// <summary>The component a view field of a_owner holds (made now if unset).</summary>
        public Component View(Component a_owner, string a_field)
        {
            return Child(a_owner, a_field).GetComponent(FindField(a_owner.GetType(), a_field).FieldType);
        }

        /// <summary>Moves the object of a_owner's view field under another object (where the scene file has it).</summary>
        public SceneBuilder Under(Component a_owner, string a_field, GameObject a_parent)
        {
            Child(a_owner, a_field).transform.SetParent(a_parent.transform, false);
            return this;
        }

        /// <summary>A plain serialized object of a game type by name (for a type the host can't name), its fields set.</summary>
        public static object New(string a_typeName, params object[] a_fieldsAndValues)
        {
            var temp_object = Activator.CreateInstance(GameAssembly.GetType(a_typeName, true), true);
            for (int i = 0; i < a_fieldsAndValues.Length; i += 2)
            {
                FindField(temp_object.GetType(), (string)a_fieldsAndValues[i]).SetValue(temp_object, a_fieldsAndValues[i + 1]);
            }
            return temp_object;
        }
        #endregion

        #region what the scene file says of every component of a type
        /// <summary>Components that sit on the same object as every a_type (it looks them up there).</summary>
        public SceneBuilder Together(Type a_type, params Type[] a_companions)
        {
            m_together[a_type] = a_companions;
            return this;
        }

        /// <summary>The number of views a serialized list of that type's field holds (objects in it carrying a_components).</summary>
        public SceneBuilder Count(Type a_type, string a_field, int a_count, params Type[] a_components)
        {
            m_counts[a_type.Name + "." + a_field] = Tuple.Create(a_count, a_components);
            return this;
        }

        /// <summary>
        /// Buttons wired to public handlers of a_type, each "Handler", "path:Handler" (the path as
        /// Child takes it), or with "down:" or "up:" before the handler for the pointer going down
        /// or up. Without a path the button is a child named after the handler (OnPlayPressed:
        /// playButton).
        /// </summary>
        public SceneBuilder Clicks(Type a_type, params string[] a_handlers)
        {
            m_clicks[a_type] = a_handlers;
            return this;
        }

        /// <summary>
        /// An animation event: when the animator at a_animator (a path as Child takes it) leaves the
        /// state a_state (the trigger that plays it), a_method of the component is called ("Method(2)"
        /// passes the event's int). A state starting "entry:" is the one the animator enters each
        /// time it is enabled.
        /// </summary>
        public SceneBuilder ClipEvent(Type a_type, string a_animator, string a_state, string a_method)
        {
            m_typeRules.Add(new KeyValuePair<Type, string[]>(a_type, new[] { a_animator, a_state, a_method }));
            return this;
        }

        /// <summary>The view of a_type's field a_field sits inside the object at a_parent (a path as Child takes it).</summary>
        public SceneBuilder Inside(Type a_type, string a_field, string a_parent)
        {
            m_typeRules.Add(new KeyValuePair<Type, string[]>(a_type, new[] { a_field, a_parent }));
            return this;
        }

        /// <summary>A state machine behaviour of type a_behaviour on the state a_state of the animator at a_animator.</summary>
        public SceneBuilder StateBehaviour(Type a_type, string a_animator, string a_state, Type a_behaviour)
        {
            m_stateBehaviours.Add(Tuple.Create(a_type, a_animator, a_state, a_behaviour));
            return this;
        }

        /// <summary>
        /// A looping state: a_state of the animator at a_animator plays again each time it ends (after
        /// its events), while the bool a_while (true in the controller) holds.
        /// </summary>
        public SceneBuilder ClipLoops(Type a_type, string a_animator, string a_state, string a_while)
        {
            m_loops.Add(Tuple.Create(a_type, a_animator, a_state, a_while));
            return this;
        }

        /// <summary>The objects (paths as Child takes them; "-" before one hides it) a state's clip shows.</summary>
        public SceneBuilder ClipShows(Type a_type, string a_animator, string a_state, params string[] a_objects)
        {
            m_typeRules.Add(new KeyValuePair<Type, string[]>(a_type, new[] { a_animator, a_state, null }.Concat(a_objects).ToArray()));
            return this;
        }

        void ApplyTypeRules(Component a_component)
        {
            string[] temp_clicks;
            if (m_clicks.TryGetValue(a_component.GetType(), out temp_clicks))
            {
                foreach (var temp_entry in temp_clicks)
                {
                    var temp_handler = Regex.Match(temp_entry, "((down|up):)?\\w+$").Value;
                    var temp_path = temp_entry.Length > temp_handler.Length ? temp_entry.Substring(0, temp_entry.Length - temp_handler.Length - 1) : ButtonName(temp_handler);
                    Click(Child(a_component, temp_path), a_component, temp_handler);
                }
            }
            foreach (var temp_rule in m_stateBehaviours.Where(r => r.Item1 == a_component.GetType()))
            {
                Child(a_component, temp_rule.Item2).GetComponent<Animator>().AddBehaviour(temp_rule.Item3, (StateMachineBehaviour)ScriptableObject.CreateInstance(temp_rule.Item4));
            }
            foreach (var temp_event in m_typeRules.Where(e => e.Key == a_component.GetType()))
            {
                if (temp_event.Value.Length == 2)
                {
                    Child(a_component, temp_event.Value[0]).transform.SetParent(Child(a_component, temp_event.Value[1]).transform, false);
                    continue;
                }
                var temp_call = ScriptableObject.CreateInstance<SceneClipEvent>();
                temp_call.m_target = a_component;
                temp_call.m_method = temp_event.Value[2];
                foreach (var temp_path in temp_event.Value.Skip(3))
                {
                    (temp_path.StartsWith("-") ? temp_call.m_hidden : temp_call.m_shown).Add(Child(a_component, temp_path.TrimStart('-')));
                }
                var temp_animator = Child(a_component, temp_event.Value[0]).GetComponent<Animator>();
                var temp_state = temp_event.Value[1].Replace("entry:", "");
                temp_animator.AddBehaviour(temp_state, temp_call);
                if (temp_state != temp_event.Value[1])
                {
                    var temp_entry = temp_animator.gameObject.AddComponent<SceneAnimatorEntry>();
                    temp_entry.m_animator = temp_animator;
                    temp_entry.m_state = temp_state;
                }
            }
            foreach (var temp_loop in m_loops.Where(r => r.Item1 == a_component.GetType()))
            {
                var temp_call = ScriptableObject.CreateInstance<SceneClipEvent>();
                temp_call.m_target = a_component;
                temp_call.m_loopWhile = temp_loop.Item4;
                Child(a_component, temp_loop.Item2).GetComponent<Animator>().AddBehaviour(temp_loop.Item3, temp_call);
            }
        }

        /// <summary>OnPlayPressed, PressPlay: playButton.</summary>
        static string ButtonName(string a_handler)
        {
            var temp_name = Regex.Replace(Regex.Replace(a_handler.Split(':').Last(), "^(On|Press)|(Pressed|Press)$", ""), "Button$", "");
            return char.ToLowerInvariant(temp_name[0]) + temp_name.Substring(1) + "Button";
        }

        /// <summary>
        /// A button on a_object wired to a public handler of a_target (its onClick's persistent
        /// listener, or an event trigger's pointer down or up).
        /// </summary>
        public SceneBuilder Click(GameObject a_object, Component a_target, string a_handler)
        {
            var temp_parts = a_handler.Split(':');
            if (temp_parts.Length == 1 && a_object.GetComponent<Button>() == null && a_object.GetComponent<CustomButton>() == null)
            {
                a_object.AddComponent<Button>();
            }
            var temp_call = a_object.AddComponent<SceneCall>();
            temp_call.m_target = a_target;
            temp_call.m_method = temp_parts[temp_parts.Length - 1];
            temp_call.m_trigger = temp_parts.Length > 1 ? temp_parts[0] : "click";
            return this;
        }
        #endregion

        #region wiring
        /// <summary>Sets the unset serialized fields of every component made so far, and of the sub-views this makes.</summary>
        public void Wire()
        {
            for (int i = 0; i < m_toWire.Count; i++)
            {
                var temp_component = m_toWire[i];
                if (temp_component.GetType().Assembly != GameAssembly) continue;
                WireFields(temp_component, temp_component);
                ApplyTypeRules(temp_component);
            }
            m_toWire.Clear();
        }

        void WireFields(object a_target, Component a_owner)
        {
            for (var temp_type = a_target.GetType(); temp_type != null && temp_type.Assembly == GameAssembly; temp_type = temp_type.BaseType)
            {
                foreach (var temp_field in temp_type.GetFields(c_fields).Where(JsonUtility.IsSerialized))
                {
                    var temp_value = temp_field.GetValue(a_target);
                    var temp_filled = Fill(temp_field, temp_value, a_owner);
                    if (!ReferenceEquals(temp_filled, temp_value)) temp_field.SetValue(a_target, temp_filled);
                }
            }
        }

        object Fill(FieldInfo a_field, object a_value, Component a_owner)
        {
            var temp_type = a_field.FieldType;
            if (typeof(Delegate).IsAssignableFrom(temp_type) || temp_type.IsPrimitive || temp_type.IsEnum) return a_value;
            if (typeof(Object).IsAssignableFrom(temp_type))
            {
                return (a_value as Object) ? a_value : Make(temp_type, a_field.Name, a_owner);
            }
            if (temp_type == typeof(string)) return a_value ?? "";
            var temp_elementType = temp_type.IsArray ? temp_type.GetElementType()
                : temp_type.IsGenericType && temp_type.GetGenericTypeDefinition() == typeof(List<>) ? temp_type.GetGenericArguments()[0] : null;
            if (temp_elementType != null)
            {
                var temp_list = (IList)a_value;
                Tuple<int, Type[]> temp_count;
                if ((temp_list == null || temp_list.Count == 0) && m_counts.TryGetValue(a_field.DeclaringType.Name + "." + a_field.Name, out temp_count))
                {
                    var temp_items = Enumerable.Range(0, temp_count.Item1).Select(i => Make(temp_elementType, a_field.Name + i, a_owner)).ToArray();
                    foreach (var temp_object in temp_items.OfType<GameObject>())
                    {
                        foreach (var temp_component in temp_count.Item2) temp_object.AddComponent(temp_component);
                    }
                    temp_list = temp_type.IsArray ? (IList)Array.CreateInstance(temp_elementType, temp_count.Item1) : (IList)Activator.CreateInstance(temp_type);
                    for (int i = 0; i < temp_count.Item1; i++)
                    {
                        if (temp_type.IsArray) temp_list[i] = temp_items[i];
                        else temp_list.Add(temp_items[i]);
                    }
                }
                if (temp_list == null) temp_list = temp_type.IsArray ? (IList)Array.CreateInstance(temp_elementType, 0) : (IList)Activator.CreateInstance(temp_type);
                if (!typeof(Object).IsAssignableFrom(temp_elementType) && temp_elementType.IsClass && temp_elementType != typeof(string))
                {
                    foreach (var temp_item in temp_list) WireFields(temp_item, a_owner);
                }
                return temp_list;
            }
            if (temp_type == typeof(LocalizedString) && string.IsNullOrEmpty(((LocalizedString)a_value).mTerm))
            {
                return new LocalizedString { mTerm = a_field.DeclaringType.Name + "/" + a_field.Name.Replace("m_", "") };
            }
            if (temp_type.IsValueType || !temp_type.IsClass) return a_value;
            var temp_plain = a_value ?? (temp_type.GetConstructor(c_fields, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(temp_type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(temp_type));
            if (temp_type.Assembly == GameAssembly) WireFields(temp_plain, a_owner);
            return temp_plain;
        }

        /// <summary>What a field of that type holds in the scene file, when nothing more is said.</summary>
        Object Make(Type a_type, string a_fieldName, Component a_owner)
        {
            var temp_name = a_fieldName.StartsWith("m_") ? a_fieldName.Substring(2) : a_fieldName;
            if (typeof(ScriptableObject).IsAssignableFrom(a_type)) return DataAssets.Load(a_type, null);
            if (a_type == typeof(GameObject)) return NewChild(a_owner.transform, temp_name);
            if (!typeof(Component).IsAssignableFrom(a_type)) return a_type == typeof(Object) ? null : DataAssets.Placeholder(a_type, temp_name);
            if (a_type.Assembly == GameAssembly)
            {
                var temp_found = FindComponent(a_type, a_owner);
                if (temp_found != null || a_type.IsAbstract) return temp_found;
                return AddComponent(NewChild(a_owner.transform, temp_name), a_type, null);
            }
            // A view the owner's own object carries (it is required or goes with it) is that one.
            bool temp_onlyOne = a_owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Count(f => f.FieldType == a_type) == 1;
            var temp_own = !temp_onlyOne || a_type == typeof(Transform) || a_type == typeof(RectTransform) ? null : a_owner.GetComponent(a_type);
            if (temp_own != null) return temp_own;
            // A button's label (m_playButtonText beside m_playButton) is inside the button.
            var temp_button = a_fieldName.EndsWith("Text") ? FindField(a_owner.GetType(), a_fieldName.Substring(0, a_fieldName.Length - 4)) : null;
            var temp_parent = temp_button != null && temp_button.FieldType != typeof(string) ? Child(a_owner, temp_button.Name).transform : a_owner.transform;
            var temp_child = NewChild(temp_parent, temp_name);
            if (a_type == typeof(Transform)) return temp_child.transform;
            return temp_child.GetComponent(a_type) ?? temp_child.AddComponent(a_type.IsAbstract ? a_type.Assembly.GetTypes().First(t => a_type.IsAssignableFrom(t) && !t.IsAbstract) : a_type);
        }

        /// <summary>
        /// A game component for a field: on the owner's object or one above it (the exact type
        /// before a derived one), else the scene's; a prefab's own tree only.
        /// </summary>
        Component FindComponent(Type a_type, Component a_owner)
        {
            for (var temp_transform = a_owner.transform; temp_transform != null; temp_transform = temp_transform.parent)
            {
                if (temp_transform.gameObject == m_prefabHolder) return null;
                var temp_found = Pick(a_type, temp_transform.GetComponents<Component>());
                if (temp_found != null) return temp_found;
            }
            return Pick(a_type, m_scene);
        }

        static Component Pick(Type a_type, IEnumerable<Component> a_candidates)
        {
            return a_candidates.FirstOrDefault(c => c.GetType() == a_type) ?? a_candidates.FirstOrDefault(c => a_type.IsInstanceOfType(c));
        }

        /// <summary>The child of that name (made already for a button or text put on it), or a new one (a UI object, as most are).</summary>
        static GameObject NewChild(Transform a_parent, string a_name)
        {
            var temp_existing = a_parent.Find(a_name);
            if (temp_existing != null) return temp_existing.gameObject;
            var temp_child = new GameObject(a_name, typeof(RectTransform));
            temp_child.transform.SetParent(a_parent, false);
            return temp_child;
        }

        static FieldInfo FindField(Type a_type, string a_name)
        {
            for (var temp_type = a_type; temp_type != null; temp_type = temp_type.BaseType)
            {
                var temp_field = temp_type.GetField(a_name, c_fields);
                if (temp_field != null) return temp_field;
            }
            return null;
        }
        #endregion
    }
}
