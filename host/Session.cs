using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// One run of the game as a phone would run it: the server and web site stand-ins on 127.0.0.1,
    /// the scenes registered, the consent scene loaded, then frames at a fixed step of game time, as
    /// fast as the machine allows; while web requests are in flight, they get real time to finish
    /// first.
    /// </summary>
    internal class Session : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        public const float c_frameSeconds = 1f / 30f;
        public const string c_bootfileHost = "argo-bootfile-cdn.example";

        static int s_requestsInFlight;
        static IDisposable s_listening;

        ArgoServer.Server m_server;
        StudioSite.Server m_site;

        /// <summary>
        /// Starts the server stand-in (keeping its state in a_serverFolder) and the web site's and,
        /// when a_mapHosts, points the host names the game uses at them; then loads the consent scene.
        /// </summary>
        public void Start(string a_serverFolder, bool a_mapHosts)
        {
            if (s_listening == null) s_listening = DiagnosticListener.AllListeners.Subscribe(this);
            Directory.CreateDirectory(a_serverFolder);
            m_server = new ArgoServer.Server();
            int temp_port = m_server.Start(0, a_serverFolder);
            m_site = new StudioSite.Server();
            int temp_sitePort = m_site.Start();
            if (a_mapHosts)
            {
                var temp_address = "127.0.0.1:" + temp_port;
                Environment.SetEnvironmentVariable("UNITY_HOST_MAP", c_bootfileHost + "=" + temp_address + "," + ArgoServer.Server.ApiHost + "=" + temp_address
                    + "," + StudioSite.Server.Host + "=127.0.0.1:" + temp_sitePort);
            }
            DataAssets.Reset();
            Scenes.Register();
            SceneManager.LoadScene(Scenes.c_consent);
        }

        public void Stop()
        {
            m_server.Stop();
            m_site.Stop();
        }

        /// <summary>Runs frames for a_seconds of game time.</summary>
        public void Run(float a_seconds)
        {
            for (float temp_time = 0f; temp_time < a_seconds - 0.0001f; temp_time += c_frameSeconds)
            {
                var temp_waited = Stopwatch.StartNew();
                while ((Volatile.Read(ref s_requestsInFlight) > 0 || Volatile.Read(ref UnityEngine.Networking.UnityWebRequest.s_fetching) > 0) && temp_waited.Elapsed.TotalSeconds < 30)
                {
                    Thread.Sleep(1);
                }
                Engine.Step(c_frameSeconds);
            }
        }

        /// <summary>The device's back key: down for a frame, then up.</summary>
        public void Back()
        {
            Input.SetKey(KeyCode.Escape, true);
            Run(c_frameSeconds);
            Input.SetKey(KeyCode.Escape, false);
        }

        #region web requests in flight
        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener a_listener)
        {
            if (a_listener.Name == "HttpHandlerDiagnosticListener") a_listener.Subscribe(this);
        }

        void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> a_event)
        {
            if (a_event.Key == "System.Net.Http.Request") Interlocked.Increment(ref s_requestsInFlight);
            else if (a_event.Key == "System.Net.Http.Response") Interlocked.Decrement(ref s_requestsInFlight);
        }

        void IObserver<DiagnosticListener>.OnCompleted()
        {
        }

        void IObserver<DiagnosticListener>.OnError(Exception a_error)
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnCompleted()
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnError(Exception a_error)
        {
        }
        #endregion
    }
}
