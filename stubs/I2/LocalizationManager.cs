// Stand-in for I2 Localization's I2.Loc.LocalizationManager: translations come from the table
// in I2Languages.json under Application.streamingAssetsPath ({"Language": {"term": "text"}}), if
// that file exists. The current language starts as the table's first language, else "English".
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static Dictionary<string, Dictionary<string, string>> s_table;
        private static string s_currentLanguage;

        private static Dictionary<string, Dictionary<string, string>> Table
        {
            get
            {
                if (s_table == null)
                {
                    var temp_path = Path.Combine(Application.streamingAssetsPath, "I2Languages.json");
                    s_table = File.Exists(temp_path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(temp_path))
                        : new Dictionary<string, Dictionary<string, string>>();
                }
                return s_table;
            }
        }

        public static string CurrentLanguage
        {
            get
            {
                if (s_currentLanguage == null)
                {
                    s_currentLanguage = Table.Count > 0 ? Table.Keys.First() : "English";
                }
                return s_currentLanguage;
            }
            set { s_currentLanguage = value; }
        }

        /// <summary>
        /// The languages of the table, in file order.
        /// </summary>
        public static List<string> GetAllLanguages()
        {
            return Table.Keys.ToList();
        }

        public static bool TryGetTranslation(string a_term, out string a_translation)
        {
            a_translation = null;
            Dictionary<string, string> temp_terms;
            return a_term != null && Table.TryGetValue(CurrentLanguage, out temp_terms) && temp_terms.TryGetValue(a_term, out a_translation);
        }

        /// <summary>
        /// Null when the term has no translation in the current language.
        /// </summary>
        public static string GetTranslation(string a_term)
        {
            string temp_translation;
            TryGetTranslation(a_term, out temp_translation);
            return temp_translation;
        }
    }
}
