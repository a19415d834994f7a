// Stand-in for the game's Argo back end (its bootfile and API), which is not rebuilt: a small HTTP
// server on 127.0.0.1. Any GET is a bootfile ask (/<project>/<stage>/<version>) and gets the
// ArgoConfig that points the API at ApiHost (the host-mapping setting sends that name here). Every
// API call is a PUT of JSON to /<method>, signed with SigV4: the caller is the Cognito identity
// named in the Authorization header's Credential. The signature itself is not checked (the
// identity's secret stays on the device); a call without one is refused as API Gateway does.
// Users, their saves, logins, scores ranked per leaderboard and rewards are kept in a file of the
// folder it is given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ArgoServer
{
    public class Server
    {
        public const string ApiHost = "argo-api.example";
        private const string c_region = "eu-west-1";
        private const string c_identityPoolId = "eu-west-1:3f6b2c1e-5a7d-4e2b-9c1a-0d8e7f6a5b4c";

        /// <summary>
        /// The leaderboards, each named after the period its scores run over: a week from Monday
        /// (UTC), or a decade.
        /// </summary>
        private static readonly string[] s_leaderboards = { "weekly", "decade" };

        private TcpListener m_listener;
        private JObject m_state;
        private string m_stateFile;

        /// <summary>
        /// Listens on 127.0.0.1 (port 0 takes a free one) and answers until Stop. Returns the port.
        /// </summary>
        public int Start(int a_port, string a_folder)
        {
            m_stateFile = Path.Combine(a_folder, "argo_server.json");
            m_state = File.Exists(m_stateFile) ? JObject.Parse(File.ReadAllText(m_stateFile))
                : new JObject { ["users"] = new JObject(), ["identities"] = new JObject(), ["logins"] = new JObject(), ["scores"] = new JObject() };
            m_listener = new TcpListener(IPAddress.Loopback, a_port);
            m_listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
            return ((IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        /// <summary>
        /// One request at a time; a request that cannot be answered is logged and its connection
        /// closed.
        /// </summary>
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
                        Handle(temp_client.GetStream());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("[ArgoServer] " + e.Message);
                    }
                }
            }
        }

        private void Handle(NetworkStream a_stream)
        {
            string temp_head = string.Empty;
            while (!temp_head.EndsWith("\r\n\r\n"))
            {
                int temp_byte = a_stream.ReadByte();
                if (temp_byte < 0) return;
                temp_head += (char)temp_byte;
            }

            string[] temp_lines = temp_head.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] temp_requestLine = temp_lines[0].Split(' ');
            Dictionary<string, string> temp_headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string temp_line in temp_lines.Skip(1))
            {
                int temp_colon = temp_line.IndexOf(':');
                temp_headers[temp_line.Substring(0, temp_colon)] = temp_line.Substring(temp_colon + 1).Trim();
            }

            string temp_length;
            byte[] temp_body = new byte[temp_headers.TryGetValue("Content-Length", out temp_length) ? int.Parse(temp_length) : 0];
            for (int temp_read = 0; temp_read < temp_body.Length;)
            {
                temp_read += a_stream.Read(temp_body, temp_read, temp_body.Length - temp_read);
            }

            string temp_authorization;
            temp_headers.TryGetValue("Authorization", out temp_authorization);
            string temp_answer;
            int temp_status = Answer(temp_requestLine[0], temp_requestLine[1].TrimStart('/'), temp_authorization, Encoding.UTF8.GetString(temp_body), out temp_answer);
            File.WriteAllText(m_stateFile, m_state.ToString());

            byte[] temp_answerBytes = Encoding.UTF8.GetBytes(temp_answer);
            byte[] temp_responseHead = Encoding.ASCII.GetBytes("HTTP/1.1 " + temp_status + " " + (HttpStatusCode)temp_status
                + "\r\nContent-Type: application/json\r\nContent-Length: " + temp_answerBytes.Length + "\r\nConnection: close\r\n\r\n");
            a_stream.Write(temp_responseHead, 0, temp_responseHead.Length);
            a_stream.Write(temp_answerBytes, 0, temp_answerBytes.Length);
        }

        private int Answer(string a_verb, string a_method, string a_authorization, string a_body, out string a_answer)
        {
            if (a_verb == "GET")
            {
                a_answer = new JObject { ["apiUrl"] = ApiHost, ["region"] = c_region, ["identityPoolId"] = c_identityPoolId, ["cdnBaseUrl"] = string.Empty,
                    ["newsletterUrl"] = "http://newsletters.studio.example/index.html" }.ToString();
                return 200;
            }

            Match temp_credential = Regex.Match(a_authorization ?? string.Empty, "^AWS4-HMAC-SHA256 Credential=([^/]+)/[^/]+/" + c_region + "/execute-api/aws4_request");
            if (!temp_credential.Success)
            {
                return Fail(403, "Missing Authentication Token", out a_answer);
            }

            JObject temp_identities = (JObject)m_state["identities"];
            string temp_identity = temp_credential.Groups[1].Value;
            JObject temp_user = temp_identities[temp_identity] != null ? (JObject)m_state["users"][(string)temp_identities[temp_identity]] : NewUser(temp_identity);
            JObject temp_payload = JObject.Parse(a_body);
            JObject temp_scores = (JObject)m_state["scores"];

            switch (a_method)
            {
                // No provider token can be resolved to an account here, so any token of a provider is
                // its one local player. A first login makes that account a user of its own that
                // carries this user's save; the identity then acts as the account's user.
                case "login":
                    string temp_provider = (string)temp_payload["provider"];
                    if (temp_provider != null)
                    {
                        if (string.IsNullOrEmpty((string)temp_payload["token"]))
                        {
                            return Fail(401, "Provider token refused", out a_answer);
                        }
                        if (m_state["logins"][temp_provider] == null)
                        {
                            JObject temp_account = NewUser(temp_identity);
                            temp_account["data"] = temp_user["data"].DeepClone();
                            temp_account["devices"] = temp_user["devices"].DeepClone();
                            temp_account["updatedAt"] = temp_user["updatedAt"];
                            ((JArray)temp_account["providers"]).Add(temp_provider);
                            m_state["logins"][temp_provider] = temp_account["userId"];
                        }
                        temp_identities[temp_identity] = m_state["logins"][temp_provider];
                        temp_user = (JObject)m_state["users"][(string)m_state["logins"][temp_provider]];
                    }
                    return Ok(temp_user, out a_answer);

                case "logout":
                    return Ok(NewUser(temp_identity), out a_answer);

                case "getUserData":
                    return Ok(temp_user, out a_answer);

                case "saveUserData":
                    temp_user["data"] = temp_payload["user"]["data"];
                    JToken temp_device = temp_payload["device"];
                    if (temp_device.Type == JTokenType.Object && !temp_user["devices"].Any(a_known => (string)a_known["AdvertisingId"] == (string)temp_device["advertisingId"]))
                    {
                        ((JArray)temp_user["devices"]).Add(new JObject { ["AdvertisingId"] = temp_device["advertisingId"], ["ClientVersion"] = temp_device["clientVersion"],
                            ["Model"] = temp_device["model"], ["OS"] = temp_device["OS"], ["Platform"] = temp_device["platform"] });
                    }
                    temp_user["updatedAt"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    return Ok(temp_user, out a_answer);

                case "getLeaderboardsConfig":
                    return Ok(new JObject { ["items"] = new JArray(s_leaderboards.Select(a_board => new JObject { ["leaderboardId"] = a_board, ["dateType"] = a_board })) }, out a_answer);

                case "getLeaderboardScores":
                case "getFriendsLeaderboardScores":
                    string temp_boardId = (string)temp_payload["leaderboardId"];
                    if (!s_leaderboards.Contains(temp_boardId))
                    {
                        return Fail(404, "Unknown leaderboard", out a_answer);
                    }
                    // No friend list can be had here, so a player's friends board holds the player.
                    long temp_periodStart = PeriodStart(temp_boardId);
                    JProperty[] temp_ranked = ((JObject)temp_scores[temp_boardId] ?? new JObject()).Properties()
                        .Where(a_entry => (long)a_entry.Value["time"] >= temp_periodStart && (a_method == "getLeaderboardScores" || a_entry.Name == (string)temp_user["userId"]))
                        .OrderByDescending(a_entry => (double)a_entry.Value["score"]).ThenBy(a_entry => (long)a_entry.Value["time"]).ToArray();
                    int temp_start = (int)temp_payload["startIndex"];
                    IEnumerable<JObject> temp_entries = temp_ranked.Select((a_entry, a_index) => new JObject { ["position"] = a_index + 1,
                        ["username"] = m_state["users"][a_entry.Name]["username"], ["score"] = a_entry.Value["score"], ["avatarUrl"] = string.Empty })
                        .Skip(temp_start).Take((int)temp_payload["length"]);
                    return Ok(new JObject { ["item"] = new JObject { ["leaderboardId"] = temp_boardId, ["entries"] = new JArray(temp_entries) } }, out a_answer);

                // A score replaces the player's score of the board's period when it is higher, or
                // when the kept one is from an earlier period.
                case "saveLeaderboardScore":
                    if (!temp_payload["leaderboardIds"].All(a_id => s_leaderboards.Contains((string)a_id)))
                    {
                        return Fail(404, "Unknown leaderboard", out a_answer);
                    }
                    foreach (string temp_id in temp_payload["leaderboardIds"].Values<string>())
                    {
                        JObject temp_board = (JObject)temp_scores[temp_id] ?? (JObject)(temp_scores[temp_id] = new JObject());
                        JToken temp_kept = temp_board[(string)temp_user["userId"]];
                        if (temp_kept == null || (long)temp_kept["time"] < PeriodStart(temp_id) || (double)temp_kept["score"] < (double)temp_payload["score"])
                        {
                            temp_board[(string)temp_user["userId"]] = new JObject { ["score"] = temp_payload["score"], ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
                        }
                    }
                    return Ok(new JObject(), out a_answer);

                case "logTransactions":
                    ((JArray)temp_user["transactions"]).Add(temp_payload["transactions"].Children());
                    return Ok(new JObject(), out a_answer);

                // A store receipt cannot be checked here, so none is accepted.
                case "savePurchase":
                    return Fail(400, "Receipt not valid", out a_answer);

                case "getRewards":
                    return Ok(new JObject { ["items"] = temp_user["rewards"] }, out a_answer);

                case "requestReward":
                    JObject temp_reward = new JObject { ["id"] = Guid.NewGuid().ToString("N"), ["rewardId"] = temp_payload["rewardId"] };
                    ((JArray)temp_user["rewards"]).Add(temp_reward);
                    return Ok(new JObject { ["item"] = temp_reward }, out a_answer);

                case "claimReward":
                    JToken temp_claimed = temp_user["rewards"].FirstOrDefault(a_reward => (string)a_reward["id"] == (string)temp_payload["id"]);
                    if (temp_claimed == null)
                    {
                        return Fail(404, "No such reward", out a_answer);
                    }
                    temp_claimed.Remove();
                    return Ok(new JObject { ["item"] = temp_claimed }, out a_answer);

                default:
                    return Fail(404, "Unknown method", out a_answer);
            }
        }

        /// <summary>
        /// A new user, which the identity now acts as.
        /// </summary>
        private JObject NewUser(string a_identity)
        {
            string temp_userId = Guid.NewGuid().ToString("N");
            JObject temp_user = new JObject { ["userId"] = temp_userId, ["username"] = "Player " + temp_userId.Substring(0, 6), ["providers"] = new JArray(),
                ["devices"] = new JArray(), ["updatedAt"] = 0, ["data"] = new JArray(), ["rewards"] = new JArray(), ["transactions"] = new JArray() };
            m_state["users"][temp_userId] = temp_user;
            m_state["identities"][a_identity] = temp_userId;
            return temp_user;
        }

        /// <summary>
        /// Unix milliseconds of the start of the board's current period.
        /// </summary>
        private static long PeriodStart(string a_leaderboardId)
        {
            DateTime temp_now = DateTime.UtcNow;
            DateTime temp_start = a_leaderboardId == "weekly" ? temp_now.Date.AddDays(-(((int)temp_now.DayOfWeek + 6) % 7)) : new DateTime(temp_now.Year - temp_now.Year % 10, 1, 1);
            return new DateTimeOffset(temp_start, TimeSpan.Zero).ToUnixTimeMilliseconds();
        }

        private static int Ok(JObject a_body, out string a_answer)
        {
            a_answer = a_body.ToString(Formatting.None);
            return 200;
        }

        private static int Fail(int a_status, string a_message, out string a_answer)
        {
            a_answer = new JObject { ["message"] = a_message }.ToString(Formatting.None);
            return a_status;
        }
    }
}
