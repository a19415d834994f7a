// Stand-in for Unity's UnityEngine.PlayerPrefs: kept in PlayerPrefs.json under
// Application.persistentDataPath, written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_path;

        static Dictionary<string, string> Values
        {
            get
            {
                var temp_path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_values == null || s_path != temp_path)
                {
                    s_path = temp_path;
                    s_values = File.Exists(temp_path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(temp_path))
                        : new Dictionary<string, string>();
                }
                return s_values;
            }
        }

        static void Set(string a_key, string a_value)
        {
            Values[a_key] = a_value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(s_path, JsonConvert.SerializeObject(Values));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string temp_value;
            return Values.TryGetValue(key, out temp_value) ? temp_value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int temp_value;
            // The stored string is parsed, so a number text saved with SetString comes back from
            // GetInt (SetString("k", "5") then GetInt("k") gives 5); Unity keeps each key's type
            // apart and returns defaultValue for a key set as a string.
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out temp_value) ? temp_value : defaultValue;
        }
    }
}
