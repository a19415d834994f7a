// Stand-in for the Firebase Unity SDK's Firebase.RemoteConfig.FirebaseRemoteConfig: values are
// the defaults the code sets, until a fetch is activated. A fetch reads the JSON object
// ({"key": value, ...}) in the file named by the REMOTE_CONFIG_FILE setting (environment
// variable); with no such setting it succeeds with no values, so the defaults stay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, string> s_defaults = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> s_active = new Dictionary<string, string>();
        private static Dictionary<string, string> s_fetched;

        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static IEnumerable<string> Keys
        {
            get { return s_defaults.Keys.Union(s_active.Keys).ToList(); }
        }

        public static void SetDefaults(IDictionary<string, object> a_defaults)
        {
            foreach (var temp_pair in a_defaults)
            {
                s_defaults[temp_pair.Key] = Convert.ToString(temp_pair.Value, CultureInfo.InvariantCulture);
            }
        }

        public static Task FetchAsync()
        {
            return FetchAsync(TimeSpan.Zero);
        }

        /// <summary>
        /// Completes at once; LastFetchStatus says whether the file could be read.
        /// </summary>
        public static Task FetchAsync(TimeSpan a_cacheExpiration)
        {
            var temp_file = Environment.GetEnvironmentVariable("REMOTE_CONFIG_FILE");
            try
            {
                var temp_values = new Dictionary<string, string>();
                if (!string.IsNullOrEmpty(temp_file))
                {
                    foreach (var temp_property in JObject.Parse(File.ReadAllText(temp_file)).Properties())
                    {
                        var temp_value = temp_property.Value as JValue;
                        temp_values[temp_property.Name] = temp_value != null
                            ? Convert.ToString(temp_value.Value, CultureInfo.InvariantCulture)
                            : temp_property.Value.ToString(Newtonsoft.Json.Formatting.None);
                    }
                }
                s_fetched = temp_values;
                Info.LastFetchStatus = LastFetchStatus.Success;
                Info.m_fetchTime = DateTime.UtcNow;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("[RemoteConfig] Fetch failed: " + e.Message);
                Info.LastFetchStatus = LastFetchStatus.Failure;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Makes the last fetched values the current ones; false when there is nothing new.
        /// </summary>
        public static bool ActivateFetched()
        {
            if (s_fetched == null)
            {
                return false;
            }

            foreach (var temp_pair in s_fetched)
            {
                s_active[temp_pair.Key] = temp_pair.Value;
            }
            s_fetched = null;
            return true;
        }

        /// <summary>
        /// An unknown key gives an empty value.
        /// </summary>
        public static ConfigValue GetValue(string a_key)
        {
            string temp_value;
            if (!s_active.TryGetValue(a_key, out temp_value) && !s_defaults.TryGetValue(a_key, out temp_value))
            {
                temp_value = string.Empty;
            }
            return new ConfigValue(temp_value);
        }
    }
}
