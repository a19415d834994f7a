// Stand-in for the Fyber SDK's FyberPlugin.User: the user data the game gives for ad targeting,
// kept in memory; each getter answers null until its value is set.
using System;
using System.Collections.Generic;

namespace FyberPlugin
{
    public static class User
    {
        private static Enum s_connection;
        private static int? s_age;
        private static Location s_location;
        private static string[] s_interests;
        private static bool? s_iap;
        private static float? s_iapAmount;
        private static int? s_numberOfSessions;
        private static long? s_psTime;
        private static long? s_lastSession;
        private static string s_device;
        private static string s_appVersion;
        private static readonly Dictionary<string, string> s_customValues = new Dictionary<string, string>();

        /// <summary>
        /// Takes the plugin's UserConnection value, whose enum is declared with the game's scripts.
        /// </summary>
        public static void SetConnection(Enum a_connection) { s_connection = a_connection; }
        public static Enum GetConnection() { return s_connection; }

        public static void SetAge(int a_age) { s_age = a_age; }
        public static int? GetAge() { return s_age; }

        public static void SetLocation(Location a_location) { s_location = a_location; }
        public static Location GetLocation() { return s_location; }

        public static void SetInterests(string[] a_interests) { s_interests = a_interests; }
        public static string[] GetInterests() { return s_interests; }

        public static void SetIap(bool a_iap) { s_iap = a_iap; }
        public static bool? GetIap() { return s_iap; }

        public static void SetIapAmount(float a_amount) { s_iapAmount = a_amount; }
        public static float? GetIapAmount() { return s_iapAmount; }

        public static void SetNumberOfSessions(int a_sessions) { s_numberOfSessions = a_sessions; }
        public static int? GetNumberOfSessions() { return s_numberOfSessions; }

        public static void SetPsTime(long a_psTime) { s_psTime = a_psTime; }
        public static long? GetPsTime() { return s_psTime; }

        public static void SetLastSession(long a_lastSession) { s_lastSession = a_lastSession; }
        public static long? GetLastSession() { return s_lastSession; }

        public static void SetDevice(string a_device) { s_device = a_device; }
        public static string GetDevice() { return s_device; }

        public static void SetAppVersion(string a_appVersion) { s_appVersion = a_appVersion; }
        public static string GetAppVersion() { return s_appVersion; }

        public static void PutCustomValue(string a_key, string a_value) { s_customValues[a_key] = a_value; }

        public static string GetCustomValue(string a_key)
        {
            string temp_value;
            s_customValues.TryGetValue(a_key, out temp_value);
            return temp_value;
        }
    }
}
