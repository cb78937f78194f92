using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrowserCleaner
{
    /// <summary>
    /// Reads and writes the JSON files of Chromium-based browsers and Firefox through Newtonsoft.Json.
    /// Objects come back as Hashtable, arrays as ArrayList, numbers as long (or double when they have
    /// a fraction or do not fit), true/false as bool, null as null and dates as the strings they are.
    /// JsonDecode returns null for text that is not valid JSON.
    /// </summary>
    public class JSON
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public static object JsonDecode(string json)
        {
            try
            {
                return ToObject(JsonConvert.DeserializeObject<JToken>(json, Settings));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string JsonEncode(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        private static object ToObject(JToken token)
        {
            if (token is JObject)
            {
                Hashtable table = new Hashtable();
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    table[property.Name] = ToObject(property.Value);
                }
                return table;
            }
            if (token is JArray)
            {
                ArrayList array = new ArrayList();
                foreach (JToken item in token)
                {
                    array.Add(ToObject(item));
                }
                return array;
            }
            JValue value = (JValue)token;
            return value == null ? null : (value.Type == JTokenType.Integer && !(value.Value is long)) ? (double)value : value.Value;
        }
    }
}
