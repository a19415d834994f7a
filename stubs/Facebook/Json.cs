// Stand-in for the Facebook SDK's Facebook.MiniJSON.Json, through Newtonsoft.Json: objects come
// back as Dictionary<string, object>, arrays as List<object>, whole numbers as long, other
// numbers as double, dates as their text.
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Null for null input or text that is not JSON.
        /// </summary>
        public static object Deserialize(string a_json)
        {
            if (a_json == null)
            {
                return null;
            }

            try
            {
                var temp_reader = new JsonTextReader(new StringReader(a_json)) { DateParseHandling = DateParseHandling.None };
                return ToPlain(JToken.ReadFrom(temp_reader));
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        private static object ToPlain(JToken a_token)
        {
            if (a_token is JObject)
            {
                return ((JObject)a_token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
            }
            if (a_token is JArray)
            {
                return a_token.Select(ToPlain).ToList();
            }
            return ((JValue)a_token).Value;
        }
    }
}
