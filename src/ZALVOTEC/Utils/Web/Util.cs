using System;
using System.Collections.Generic;

namespace ZALVOTEC.Utils.Web
{
    /// <summary>
    /// Query strings to and from dictionaries.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// "a=1&amp;b=x%20y" gives {a: "1", b: "x y"}; a pair without "=" gets an empty value, and
        /// an empty string gives one empty key.
        /// </summary>
        public static Dictionary<string, string> parseQueryString(string a_query)
        {
            var temp_dict = new Dictionary<string, string>();
            foreach (string temp_pair in a_query.Split('&'))
            {
                int temp_equalsIndex = temp_pair.IndexOf('=');
                string temp_key = temp_equalsIndex < 0 ? temp_pair : temp_pair.Substring(0, temp_equalsIndex);
                string temp_value = temp_equalsIndex < 0 ? string.Empty : temp_pair.Substring(temp_equalsIndex + 1);
                temp_dict[Uri.UnescapeDataString(temp_key)] = Uri.UnescapeDataString(temp_value);
            }
            return temp_dict;
        }

        /// <summary>
        /// Joins the pairs as "key=value&amp;..." in the dictionary's order; the values are written
        /// as given, so callers escape them first.
        /// </summary>
        public static string stringifyQueryDict(Dictionary<string, string> a_query)
        {
            var temp_pairs = new List<string>();
            foreach (KeyValuePair<string, string> temp_entry in a_query)
            {
                temp_pairs.Add(temp_entry.Key + "=" + temp_entry.Value);
            }
            return string.Join("&", temp_pairs);
        }
    }
}
