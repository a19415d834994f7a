// Stand-in for the studio's web site, which is not rebuilt: a small HTTP server on 127.0.0.1 that
// answers every GET with the privacy policy page. The page's head carries the policy version in a
// gdpr_policy_version meta tag, where the consent screen reads it; the version is the
// PRIVACY_POLICY_VERSION setting (environment variable), "1.0" when it is unset.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StudioSite
{
    public class Server
    {
        public const string Host = "www.studio.example";

        private TcpListener m_listener;

        /// <summary>
        /// Listens on a free port of 127.0.0.1 and answers until Stop. Returns the port.
        /// </summary>
        public int Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, 0);
            m_listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
            return ((IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient temp_client;
                try
                {
                    temp_client = m_listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // Stopped.
                }

                using (temp_client)
                {
                    try
                    {
                        NetworkStream temp_stream = temp_client.GetStream();
                        StreamReader temp_reader = new StreamReader(temp_stream, Encoding.ASCII);
                        while (!string.IsNullOrEmpty(temp_reader.ReadLine()))
                        {
                            // The request's head; a GET has no body.
                        }

                        byte[] temp_page = Encoding.UTF8.GetBytes(Page());
                        byte[] temp_head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + temp_page.Length + "\r\nConnection: close\r\n\r\n");
                        temp_stream.Write(temp_head, 0, temp_head.Length);
                        temp_stream.Write(temp_page, 0, temp_page.Length);
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine("[StudioSite] " + e.Message);
                    }
                }
            }
        }

        private static string Page()
        {
            string temp_version = Environment.GetEnvironmentVariable("PRIVACY_POLICY_VERSION");
            return "<html><head><title>Privacy policy</title><meta name=\"gdpr_policy_version\" content=\"" + (string.IsNullOrEmpty(temp_version) ? "1.0" : temp_version)
                + "\"></head><body><p>How the game uses your data.</p></body></html>";
        }
    }
}
