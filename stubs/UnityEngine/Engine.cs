// Stand-in for the Unity player's loop: it keeps the live game objects and scripts, calls the
// MonoBehaviour messages found by reflection (Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnDisable, OnDestroy, ...), runs coroutines and Invoke, destroys at the end of the
// frame and loads the scenes the host registered. The host drives it with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        class Routine
        {
            public MonoBehaviour m_owner;
            public readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
            public Coroutine m_handle;
            public object m_waitOn;
            public int m_resumeFrame;
            public float m_resumeTime;
        }

        class InvokeEntry
        {
            public MonoBehaviour m_owner;
            public string m_method;
            public float m_time;
            public float m_repeat;
        }

        static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> s_routines = new List<Routine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> s_sceneBuilders = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> s_pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly List<MonoBehaviour> s_deferred = new List<MonoBehaviour>();
        static List<Action> s_nextFrame = new List<Action>();
        static int s_deferDepth;
        static float s_fixedAccumulator;

        /// <summary>Errors and exceptions logged since the last Reset, for tests to read.</summary>
        public static readonly List<string> LoggedErrors = new List<string>();

        public static bool QuitRequested { get; set; }

        #region registry
        public static void Register(GameObject a_gameObject)
        {
            s_gameObjects.Add(a_gameObject);
        }

        public static void Unregister(GameObject a_gameObject)
        {
            s_gameObjects.Remove(a_gameObject);
        }

        public static IEnumerable<GameObject> AllGameObjects()
        {
            return s_gameObjects.ToList();
        }

        public static void RegisterScene(string a_name, Action a_builder)
        {
            s_sceneBuilders[a_name] = a_builder;
        }

        /// <summary>Destroys every object and clears time, for a fresh start (tests).</summary>
        public static void Reset()
        {
            foreach (var temp_gameObject in s_gameObjects.ToList()) temp_gameObject.DestroyNow();
            s_gameObjects.Clear();
            s_behaviours.Clear();
            s_routines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            s_pendingLoads.Clear();
            s_deferred.Clear();
            s_nextFrame.Clear();
            s_deferDepth = 0;
            s_fixedAccumulator = 0f;
            LoggedErrors.Clear();
            QuitRequested = false;
            Time.ResetClock();
            SceneManagement.SceneManager.s_active = default(SceneManagement.Scene);
        }
        #endregion

        #region messages
        static MethodInfo FindMessage(Type a_type, string a_name)
        {
            Dictionary<string, MethodInfo> temp_methods;
            if (!s_messages.TryGetValue(a_type, out temp_methods))
            {
                temp_methods = new Dictionary<string, MethodInfo>();
                s_messages[a_type] = temp_methods;
            }
            MethodInfo temp_method;
            if (!temp_methods.TryGetValue(a_name, out temp_method))
            {
                for (var temp_type = a_type; temp_type != null && temp_method == null; temp_type = temp_type.BaseType)
                {
                    temp_method = temp_type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == a_name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
                }
                temp_methods[a_name] = temp_method;
            }
            return temp_method;
        }

        /// <summary>Calls a message by name; an exception is logged, as Unity does, and not rethrown.</summary>
        public static object CallMessage(MonoBehaviour a_behaviour, string a_name, object a_argument = null)
        {
            var temp_method = FindMessage(a_behaviour.GetType(), a_name);
            if (temp_method == null) return null;
            var temp_arguments = temp_method.GetParameters().Length == 0 ? null : new[] { a_argument };
            try
            {
                return temp_method.Invoke(a_behaviour, temp_arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        static void Call(MonoBehaviour a_behaviour, string a_name)
        {
            var temp_result = CallMessage(a_behaviour, a_name);
            var temp_routine = temp_result as IEnumerator;
            if (temp_routine != null && a_name == "Start") StartCoroutine(a_behaviour, temp_routine);
        }

        public static void SendToAll(string a_name, object a_argument)
        {
            foreach (var temp_behaviour in s_behaviours.ToList())
            {
                if (temp_behaviour.isActiveAndEnabled) CallMessage(temp_behaviour, a_name, a_argument);
            }
        }
        #endregion

        #region lifecycle
        public static void BeginDefer()
        {
            s_deferDepth++;
        }

        /// <summary>Awakens what was added while deferred (a scene being built, a clone being made).</summary>
        public static void EndDefer()
        {
            if (--s_deferDepth > 0) return;
            var temp_list = s_deferred.ToList();
            s_deferred.Clear();
            foreach (var temp_behaviour in temp_list)
            {
                if (!temp_behaviour.m_destroyed && temp_behaviour.gameObject.activeInHierarchy) Awaken(temp_behaviour);
            }
        }

        public static void ComponentAdded(Component a_component)
        {
            var temp_behaviour = a_component as MonoBehaviour;
            if (temp_behaviour == null) return;
            s_behaviours.Add(temp_behaviour);
            if (s_deferDepth > 0) s_deferred.Add(temp_behaviour);
            else if (temp_behaviour.gameObject.activeInHierarchy) Awaken(temp_behaviour);
        }

        static void Awaken(MonoBehaviour a_behaviour)
        {
            if (!a_behaviour.m_awoken)
            {
                a_behaviour.m_awoken = true;
                Call(a_behaviour, "Awake");
            }
            if (a_behaviour.isActiveAndEnabled) Call(a_behaviour, "OnEnable");
        }

        public static List<MonoBehaviour> ActiveBehaviours(GameObject a_gameObject)
        {
            return a_gameObject.GetComponentsInChildren<MonoBehaviour>(true).Where(b => b.isActiveAndEnabled).ToList();
        }

        /// <summary>After a change of activity: Awake and OnEnable what became active, OnDisable the rest.</summary>
        public static void ApplyActivation(GameObject a_gameObject, List<MonoBehaviour> a_before)
        {
            if (s_deferDepth > 0)
            {
                foreach (var temp_behaviour in a_gameObject.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (!temp_behaviour.m_awoken && !s_deferred.Contains(temp_behaviour)) s_deferred.Add(temp_behaviour);
                }
                return;
            }
            Deactivate(a_before.Where(b => !b.isActiveAndEnabled).ToList());
            foreach (var temp_behaviour in a_gameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (!temp_behaviour.gameObject.activeInHierarchy || a_before.Contains(temp_behaviour)) continue;
                if (!temp_behaviour.m_awoken || temp_behaviour.enabled) Awaken(temp_behaviour);
            }
        }

        public static void Deactivate(List<MonoBehaviour> a_behaviours)
        {
            foreach (var temp_behaviour in a_behaviours)
            {
                StopAllCoroutines(temp_behaviour);
                Call(temp_behaviour, "OnDisable");
            }
        }

        public static void EnabledChanged(MonoBehaviour a_behaviour, bool a_wasActive)
        {
            if (s_deferDepth > 0 || !a_behaviour.gameObject.activeInHierarchy) return;
            if (a_behaviour.isActiveAndEnabled && !a_wasActive) Awaken(a_behaviour);
            else if (!a_behaviour.isActiveAndEnabled && a_wasActive) Call(a_behaviour, "OnDisable");
        }

        public static void BehaviourDestroyed(MonoBehaviour a_behaviour)
        {
            if (a_behaviour.isActiveAndEnabled) Call(a_behaviour, "OnDisable");
            StopAllCoroutines(a_behaviour);
            CancelInvoke(a_behaviour);
            if (a_behaviour.m_awoken) Call(a_behaviour, "OnDestroy");
            s_behaviours.Remove(a_behaviour);
        }

        public static void QueueDestroy(Object a_object)
        {
            s_destroyQueue.Add(a_object);
        }
        #endregion

        #region coroutines and invoke
        public static Coroutine StartCoroutine(MonoBehaviour a_owner, IEnumerator a_routine)
        {
            if (a_routine == null) return null;
            if (!a_owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + a_owner.name + "' is inactive!");
                return null;
            }
            var temp_routine = new Routine { m_owner = a_owner, m_handle = new Coroutine() };
            temp_routine.m_stack.Push(a_routine);
            s_routines.Add(temp_routine);
            Advance(temp_routine);
            return temp_routine.m_handle;
        }

        public static void StopAllCoroutines(MonoBehaviour a_owner)
        {
            foreach (var temp_routine in s_routines.Where(r => ReferenceEquals(r.m_owner, a_owner)).ToList()) Finish(temp_routine);
        }

        static void Finish(Routine a_routine)
        {
            a_routine.m_handle.m_done = true;
            s_routines.Remove(a_routine);
        }

        /// <summary>Runs a coroutine until it yields something to wait for, or ends.</summary>
        static void Advance(Routine a_routine)
        {
            while (s_routines.Contains(a_routine))
            {
                var temp_top = a_routine.m_stack.Peek();
                bool temp_more;
                try
                {
                    temp_more = temp_top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(a_routine);
                    return;
                }
                if (!temp_more)
                {
                    a_routine.m_stack.Pop();
                    if (a_routine.m_stack.Count == 0)
                    {
                        Finish(a_routine);
                        return;
                    }
                    continue;
                }
                var temp_current = temp_top.Current;
                var temp_nested = temp_current as IEnumerator;
                if (temp_nested != null)
                {
                    a_routine.m_stack.Push(temp_nested);
                    continue;
                }
                a_routine.m_waitOn = temp_current;
                a_routine.m_resumeFrame = Time.frameCount + 1;
                var temp_seconds = temp_current as WaitForSeconds;
                if (temp_seconds != null) a_routine.m_resumeTime = Time.time + temp_seconds.m_seconds;
                return;
            }
        }

        static bool IsDue(Routine a_routine, bool a_endOfFrame)
        {
            var temp_wait = a_routine.m_waitOn;
            if (temp_wait is WaitForEndOfFrame) return a_endOfFrame;
            if (a_endOfFrame) return false;
            if (temp_wait is WaitForSeconds) return Time.time >= a_routine.m_resumeTime;
            var temp_coroutine = temp_wait as Coroutine;
            if (temp_coroutine != null) return temp_coroutine.m_done;
            var temp_operation = temp_wait as AsyncOperation;
            if (temp_operation != null) return temp_operation.isDone;
            return Time.frameCount >= a_routine.m_resumeFrame;
        }

        static void ResumeRoutines(bool a_endOfFrame)
        {
            foreach (var temp_routine in s_routines.ToList())
            {
                if (s_routines.Contains(temp_routine) && IsDue(temp_routine, a_endOfFrame)) Advance(temp_routine);
            }
        }

        /// <summary>Runs an action after the Update of the next frame (stand-in components' own work).</summary>
        public static void RunNextFrame(Action a_action)
        {
            s_nextFrame.Add(a_action);
        }

        static void RunNextFrameActions()
        {
            var temp_actions = s_nextFrame;
            s_nextFrame = new List<Action>();
            foreach (var temp_action in temp_actions) temp_action();
        }

        public static void AddInvoke(MonoBehaviour a_owner, string a_method, float a_time, float a_repeat)
        {
            s_invokes.Add(new InvokeEntry { m_owner = a_owner, m_method = a_method, m_time = Time.time + a_time, m_repeat = a_repeat });
        }

        public static void CancelInvoke(MonoBehaviour a_owner)
        {
            s_invokes.RemoveAll(i => ReferenceEquals(i.m_owner, a_owner));
        }

        public static bool IsInvoking(MonoBehaviour a_owner, string a_method)
        {
            return s_invokes.Any(i => ReferenceEquals(i.m_owner, a_owner) && i.m_method == a_method);
        }

        static void RunInvokes()
        {
            foreach (var temp_invoke in s_invokes.ToList())
            {
                if (!s_invokes.Contains(temp_invoke) || Time.time < temp_invoke.m_time) continue;
                if (temp_invoke.m_repeat > 0f) temp_invoke.m_time += temp_invoke.m_repeat;
                else s_invokes.Remove(temp_invoke);
                if (temp_invoke.m_owner) CallMessage(temp_invoke.m_owner, temp_invoke.m_method);
            }
        }
        #endregion

        #region frames
        /// <summary>One frame of a_deltaTime seconds (unscaled).</summary>
        public static void Step(float a_deltaTime)
        {
            ProcessSceneLoads();
            Time.Advance(a_deltaTime);
            StartPending();
            s_fixedAccumulator += Time.deltaTime;
            // No limit caps how many FixedUpdate steps one frame runs, so a large a_deltaTime runs
            // them all, unlike Unity, where Time.maximumDeltaTime caps the time that one frame
            // lets physics catch up.
            while (s_fixedAccumulator >= Time.fixedDeltaTime)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                ForEachActive("FixedUpdate");
            }
            StartPending();
            ForEachActive("Update");
            RunNextFrameActions();
            RunInvokes();
            ResumeRoutines(false);
            ForEachActive("LateUpdate");
            ResumeRoutines(true);
            ProcessDestroyQueue();
        }

        static void StartPending()
        {
            foreach (var temp_behaviour in s_behaviours.ToList())
            {
                if (temp_behaviour.m_started || !temp_behaviour.isActiveAndEnabled) continue;
                temp_behaviour.m_started = true;
                Call(temp_behaviour, "Start");
            }
        }

        static void ForEachActive(string a_message)
        {
            foreach (var temp_behaviour in s_behaviours.ToList())
            {
                if (temp_behaviour.m_started && temp_behaviour.isActiveAndEnabled) CallMessage(temp_behaviour, a_message);
            }
        }

        static void ProcessDestroyQueue()
        {
            var temp_queue = s_destroyQueue.ToList();
            s_destroyQueue.Clear();
            foreach (var temp_object in temp_queue)
            {
                if (temp_object) temp_object.DestroyNow();
            }
        }

        public static void QueueSceneLoad(string a_name, AsyncOperation a_operation)
        {
            s_pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(a_name, a_operation));
        }

        static void ProcessSceneLoads()
        {
            while (s_pendingLoads.Count > 0)
            {
                var temp_load = s_pendingLoads[0];
                s_pendingLoads.RemoveAt(0);
                BuildScene(temp_load.Key, temp_load.Value.m_additive);
                temp_load.Value.isDone = true;
            }
        }

        /// <summary>Builds a registered scene: Single unloads every other scene's objects first.</summary>
        static void BuildScene(string a_name, bool a_additive)
        {
            Action temp_builder;
            if (!s_sceneBuilders.TryGetValue(a_name, out temp_builder))
            {
                Debug.LogError("Scene '" + a_name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (!a_additive)
            {
                foreach (var temp_gameObject in s_gameObjects.ToList())
                {
                    if (temp_gameObject.transform.parent == null && temp_gameObject.m_scene != SceneManagement.Scene.DontDestroyOnLoad) temp_gameObject.DestroyNow();
                }
            }
            var temp_previous = SceneManagement.SceneManager.s_active;
            SceneManagement.SceneManager.ActivateNew(a_name);
            BeginDefer();
            try
            {
                temp_builder();
            }
            finally
            {
                if (a_additive) SceneManagement.SceneManager.s_active = temp_previous;
                EndDefer();
            }
        }
        #endregion
    }
}
