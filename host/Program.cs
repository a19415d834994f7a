/*
 * Runs the game in a console: it gives Unity's persistent data path a per-user local folder when
 * none is set, starts a Session, runs it for the start period and prints the screen. It then reads
 * one action per line and passes it through Do to Player or the Session. The loop ends on quit, at
 * end of input, or when the engine asks to quit, and the session is then stopped.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Starts the game as a phone would: the scenes, the frames and the player's input. Without
    /// input it runs to the first menu and prints the screen; then each line typed is one action:
    /// tap NAME, press NAME, release NAME, contact NAME NAME, back, wait SECONDS, screen, quit.
    /// </summary>
    public static class Program
    {
        const float c_startSeconds = 30f;
        const float c_settleSeconds = 1f;

        public static int Main(string[] a_args)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
            {
                var temp_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "delivery-game", "device");
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", temp_folder);
            }
            var temp_session = new Session();
            // The server folder is the device folder with trailing separators trimmed plus
            // "-server" (".../device/" becomes ".../device-server"). The second argument is true
            // only when UNITY_HOST_MAP is unset or empty.
            temp_session.Start(Application.persistentDataPath.TrimEnd('/', '\\') + "-server", string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_HOST_MAP")));
            temp_session.Run(c_startSeconds);
            Console.Write(Player.Screen());

            string temp_line;
            while (!Engine.QuitRequested && (temp_line = Console.ReadLine()) != null)
            {
                // Splitting into at most three words means a third word keeps everything after it:
                // "contact a b c" gives the second name "b c".
                var temp_words = temp_line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (temp_words.Length == 0) continue;
                try
                {
                    if (!Do(temp_session, temp_words)) break;
                }
                catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
                {
                    // A missing word (IndexOutOfRangeException), a bad number or an unknown verb
                    // (FormatException) prints the usage line. ArgumentException, such as an
                    // unknown or ambiguous name from Player.Find, prints its own message.
                    Console.WriteLine(e is ArgumentException ? e.Message : "Say: tap NAME, press NAME, release NAME, contact NAME NAME, back, wait SECONDS, screen, quit.");
                }
            }
            temp_session.Stop();
            return 0;
        }

        /// <summary>One action of the player; false to quit.</summary>
        static bool Do(Session a_session, string[] a_words)
        {
            switch (a_words[0])
            {
                case "tap":
                    Player.Tap(a_words[1]);
                    break;
                case "press":
                    Player.Press(a_words[1]);
                    break;
                case "release":
                    Player.Release(a_words[1]);
                    break;
                case "contact":
                    Player.Contact(a_words[1], a_words[2]);
                    break;
                case "back":
                    a_session.Back();
                    break;
                case "wait":
                    // Invariant culture makes "2.5" parse the same on every machine. Returning
                    // here skips the settle run below.
                    a_session.Run(float.Parse(a_words[1], CultureInfo.InvariantCulture));
                    return true;
                case "screen":
                    Console.Write(Player.Screen());
                    return true;
                case "quit":
                    return false;
                default:
                    throw new FormatException();
            }
            // Every input action and back then runs one more second, so its effects settle before
            // the next line is read.
            a_session.Run(c_settleSeconds);
            return true;
        }
    }
}
