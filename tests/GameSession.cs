using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;
using Xunit;

// The engine is one per process: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The game run in this process as `dotnet run --project host` runs it: the host's server
    /// stand-in, scenes, frames and input, on a fresh persistent-data folder; Relaunch starts it
    /// again on the same folder, as a second launch of the app would.
    /// </summary>
    internal sealed class GameSession : IDisposable
    {
        readonly string m_folder;
        readonly string m_internet;
        Session m_session;

        /// <summary>The states the game has entered this launch (since the board, after PastTutorial).</summary>
        public readonly List<GameState> States = new List<GameState>();

        GameSession(string a_folder, string a_internet)
        {
            m_folder = a_folder;
            m_internet = a_internet;
            Scenes.Built += OnBuilt;
            Start();
        }

        void OnBuilt(string a_scene)
        {
            if (a_scene == Scenes.c_game) Get<GameStateMachine>().StateChange += States.Add;
        }

        /// <summary>A first launch, to the consent screen; a_internet "none" starts it offline.</summary>
        public static GameSession Launch(string a_internet = null)
        {
            return new GameSession(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")), a_internet);
        }

        /// <summary>The app closed and started again on the same device.</summary>
        public GameSession Relaunch()
        {
            m_session.Stop();
            States.Clear();
            Start();
            return this;
        }

        /// <summary>The game's server (and the studio's web site) go down.</summary>
        public void StopServer()
        {
            m_session.Stop();
        }

        /// <summary>Frames until the game has entered its first state (a minute of game time at most).</summary>
        public GameSession ToGame()
        {
            for (int i = 0; i < 1800 && States.Count == 0; i++)
            {
                Wait(Session.c_frameSeconds);
            }
            return this;
        }

        /// <summary>Consent given and the tutorial run played to the filled order board; States starts there.</summary>
        public GameSession PastTutorial()
        {
            Tap("acceptButton");
            ToGame();
            Wait(10f);
            Tap("firstButton");
            Contact("VehicleManager", "finishLine");
            Wait(10f);
            for (int i = 0; i < 5 && Screen().Contains("[firstButton]"); i++)
            {
                Tap("firstButton");
            }
            States.Clear();
            return this;
        }

        void Start()
        {
            Engine.Reset();
            StaticState.Reset();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(m_folder, "device"));
            Environment.SetEnvironmentVariable("UNITY_INTERNET", m_internet);
            m_session = new Session();
            m_session.Start(Path.Combine(m_folder, "server"), true);
            m_session.Run(Session.c_frameSeconds);
        }

        public void Tap(string a_name)
        {
            Player.Tap(a_name);
            Wait(1f);
        }

        public void Press(string a_name)
        {
            Player.Press(a_name);
            Wait(Session.c_frameSeconds);
        }

        public void Release(string a_name)
        {
            Player.Release(a_name);
            Wait(Session.c_frameSeconds);
        }

        public void Contact(string a_first, string a_second)
        {
            Player.Contact(a_first, a_second);
            Wait(Session.c_frameSeconds);
        }

        public void Wait(float a_seconds)
        {
            m_session.Run(a_seconds);
        }

        public string Screen()
        {
            return Player.Screen();
        }

        /// <summary>A message through the game's own MessageService, as a button's handler sends it.</summary>
        public void Send(string a_message, params object[] a_data)
        {
            ServiceLocator.GetService<MessageService>().Send(a_message, a_data);
            Wait(Session.c_frameSeconds);
        }

        /// <summary>The live component of that type.</summary>
        public T Get<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        public GameState State
        {
            get { return Get<GameStateMachine>().CurrentState; }
        }

        public GameItemsConfig Items
        {
            get { return Get<GameConfigService>().GameItemConfig; }
        }

        /// <summary>The exceptions logged (Unity logs them and plays on).</summary>
        public List<string> Exceptions
        {
            get { return Engine.LoggedErrors.Where(e => e.Contains("Exception")).ToList(); }
        }

        public void Dispose()
        {
            Scenes.Built -= OnBuilt;
            m_session.Stop();
            Engine.Reset();
            Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
            Directory.Delete(m_folder, true);
        }
    }

    /// <summary>
    /// A fresh start for the game and stand-in assemblies in this process, as a new process would
    /// have: every static field goes back to the value it had when first seen, and every static
    /// collection to its first contents.
    /// </summary>
    internal static class StaticState
    {
        static List<Tuple<FieldInfo, object, List<object>>> s_initial;

        public static void Reset()
        {
            if (s_initial == null)
            {
                // The debug console's options are left out: their statics need the running game, and a
                // type whose static constructor failed can't be used again in this process.
                var temp_types = typeof(AppMain).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters && t != typeof(SROptions));
                s_initial = new List<Tuple<FieldInfo, object, List<object>>>();
                foreach (var temp_type in temp_types)
                {
                    try
                    {
                        RuntimeHelpers.RunClassConstructor(temp_type.TypeHandle);
                    }
                    catch (TypeInitializationException)
                    {
                        continue;
                    }
                    foreach (var temp_field in temp_type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral))
                    {
                        var temp_value = temp_field.GetValue(null);
                        var temp_items = temp_value is IEnumerable && !(temp_value is string) ? ((IEnumerable)temp_value).Cast<object>().ToList() : null;
                        s_initial.Add(Tuple.Create(temp_field, temp_value, temp_items));
                    }
                }
                return;
            }
            foreach (var temp_entry in s_initial)
            {
                if (!temp_entry.Item1.IsInitOnly) temp_entry.Item1.SetValue(null, temp_entry.Item2);
                if (temp_entry.Item3 == null) continue;
                var temp_type = temp_entry.Item2.GetType();
                temp_type.GetMethod("Clear", Type.EmptyTypes)?.Invoke(temp_entry.Item2, null);
                var temp_add = temp_type.GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == (temp_entry.Item2 is IDictionary ? 2 : 1));
                foreach (var temp_item in temp_entry.Item3.Where(i => temp_add != null))
                {
                    var temp_arguments = temp_entry.Item2 is IDictionary ? new[] { temp_item.GetType().GetProperty("Key").GetValue(temp_item), temp_item.GetType().GetProperty("Value").GetValue(temp_item) } : new[] { temp_item };
                    temp_add.Invoke(temp_entry.Item2, temp_arguments);
                }
            }
        }
    }
}
